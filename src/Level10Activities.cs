/*
 * Empty component with no members; attaching it adds no behavior.
 */
using UnityEngine;

public class Level10Activities : MonoBehaviour
{
}
