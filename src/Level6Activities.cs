/*
 * Has no members, so Unity calls nothing on this component.
 */
using UnityEngine;

public class Level6Activities : MonoBehaviour
{
}
