/*
 * Declares no members, so attaching it changes nothing at runtime.
 */
using UnityEngine;

public class Level2Activities : MonoBehaviour {
}
