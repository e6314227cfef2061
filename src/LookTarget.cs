/*
 * Marks this target in the Scene view with a small solid cyan sphere.
 */
using UnityEngine;

public class LookTarget : MonoBehaviour
{
	void OnDrawGizmos()
	{
		Gizmos.color = Color.cyan;
		Gizmos.DrawSphere(transform.position, 0.25f);
	}
}
