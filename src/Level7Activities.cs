/*
 * An empty MonoBehaviour that defines no state or behavior at all.
 */
using UnityEngine;

public class Level7Activities : MonoBehaviour
{
}
