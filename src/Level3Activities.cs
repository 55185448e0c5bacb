/*
 * Empty MonoBehaviour: no fields, no methods, no effect when attached.
 */
using UnityEngine;

public class Level3Activities : MonoBehaviour
{
}
