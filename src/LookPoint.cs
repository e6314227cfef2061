/*
 * Marks this point in the Scene view with a small cyan wire sphere.
 */
using UnityEngine;

public class LookPoint : MonoBehaviour
{
	void OnDrawGizmos()
	{
		Gizmos.color = Color.cyan;
		Gizmos.DrawWireSphere(transform.position, 0.25f);
	}
}
