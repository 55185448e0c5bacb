/*
 * An empty component; it declares no fields, methods or behavior.
 */
using UnityEngine;

public class Level1Activities : MonoBehaviour
{
}
