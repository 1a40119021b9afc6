/*
 * Shared won flag: set when a Cell dies and read to stop play.
 */
using UnityEngine;

public class GameEngine : MonoBehaviour
{
    public bool won;
}
