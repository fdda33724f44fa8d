/*
 * Keeps a reticle, parented to the dragon at load, ahead of the dragon. As a child it sits a
 * clamped distance forward, one unit above the ground found by a downward raycast; detached, it
 * sits two units straight ahead. Awake records the starting height that later rises are measured
 * from.
 */
using UnityEngine;

public class AimReticleController : MonoBehaviour 
{
	private const float distanceAboveGround = 1f;
	private Transform aimTransform;
	private Transform dragon;
	private float referenceHeight;
	private bool isRendering;

	[SerializeField]
	private bool isChild = false;

	#region UNITYMETHODS

	void Awake()
	{
		aimTransform = transform;
		dragon = aimTransform.parent.transform;
		referenceHeight = dragon.position.y;
		isRendering = true;

		// Runs before the detach below, so this first placement is relative to the dragon.
		MaintainHeight (50f);

		if (!isChild)
		{
			aimTransform.parent = null;
		}
	}

	void LateUpdate () 
	{
		if (isChild)
		{
			MaintainHeight (100f);
			return;
		}
		AdjustHeight (100f);
	}

	#endregion

	#region PRIVATEMETHODS

	void AdjustHeight(float raycastLength)
	{
		aimTransform.position = dragon.position + dragon.forward * 2;
	}

	void MaintainHeight (float raycastLength)
	{
		float rise = dragon.position.y - referenceHeight;

		// The forward offset follows the rise above the starting height, clamped to 10..100: a
		// rise of 5 gives 10, and a rise of 40 gives 40.
		aimTransform.localPosition = new Vector3 (0f, 0f, Mathf.Clamp(rise, 10f, 100f));
		RaycastHit hit;
		bool didhit = Physics.Raycast (aimTransform.position, -aimTransform.up, out hit, raycastLength);
		if (didhit)
		{
			if (hit.point.y < dragon.position.y)
			{
				if (!isRendering)
				{
					isRendering = true;
					aimTransform.GetComponentInChildren<MeshRenderer> ().enabled = true;
				}
				aimTransform.GetComponentInChildren<MeshRenderer> ().enabled = true;
				aimTransform.localPosition = new Vector3 (0f, dragon.InverseTransformPoint(hit.point).y + distanceAboveGround, Mathf.Clamp(rise, 10f, 100f));
				aimTransform.localEulerAngles = new Vector3 (-dragon.eulerAngles.x, 0f, -dragon.eulerAngles.z);
			}
		}
		else if(isRendering)
		{
			isRendering = false;
			aimTransform.GetComponentInChildren<MeshRenderer> ().enabled = false;
		}
	}

	#endregion
}
