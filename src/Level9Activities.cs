/*
 * No fields or methods; placing it on an object does nothing.
 */
using UnityEngine;

public class Level9Activities : MonoBehaviour
{
}
