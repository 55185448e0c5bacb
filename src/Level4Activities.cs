/*
 * A component with no members; it runs no code when attached.
 */
using UnityEngine;

public class Level4Activities : MonoBehaviour {
}
