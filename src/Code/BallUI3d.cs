/*
 * Gives static access to the last-awoken ball UI and reports whether it is active.
 */
using UnityEngine;

public class BallUI3d : MonoBehaviour
{
	public bool deactivatedFromPause;

	public bool deactivatedFromFieldView;

	public static BallUI3d ball;

	public void Awake()
	{
		ball = this;
	}

	public bool isVisible()
	{
		return base.gameObject.activeInHierarchy;
	}
}
