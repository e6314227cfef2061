/*
 * Marks this point in the Scene view with a small magenta wire sphere.
 */
using UnityEngine;

public class MovePoint : MonoBehaviour
{
	void OnDrawGizmos()
	{
		Gizmos.color = Color.magenta;
		Gizmos.DrawWireSphere(transform.position, 0.25f);
	}
}
