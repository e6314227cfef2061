// Stand-in for GUI Animator (asset store): a panel moves in by showing its object at once and moves
// out by hiding it; no animation is played.
using UnityEngine;

public class GAui : MonoBehaviour
{
	public void MoveIn() { gameObject.SetActive(true); }
	public void MoveIn(GUIAnimSystem.eGUIMove move) { MoveIn(); }
	public void MoveOut() { gameObject.SetActive(false); }
	public void MoveOut(GUIAnimSystem.eGUIMove move) { MoveOut(); }
}

public class GUIAnimSystem : MonoBehaviour
{
	public enum eGUIMove { Self, SelfAndChildren }

	static GUIAnimSystem instance;

	public bool m_AutoAnimation = true;

	public static GUIAnimSystem Instance
	{
		get {
			if (instance == null)
				instance = new GameObject("GUIAnimSystem").AddComponent<GUIAnimSystem>();
			return instance;
		}
	}

	/// <summary>Switches the canvas's input raycaster; the stand-in has no input to block.</summary>
	public void SetGraphicRaycasterEnable(Canvas canvas, bool enable) { }
}
