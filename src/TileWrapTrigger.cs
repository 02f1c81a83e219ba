/*
 * When a collider tagged PlayerCollider on the Ship layer enters this trigger, the parent
 * TileWrapper wraps the tiles toward this trigger's side. A tagged collider on another layer is
 * rejected with a warning.
 */
using System;
using UnityEngine;

public class TileWrapTrigger : MonoBehaviour
{
	public WrapSide m_side;

	public enum WrapSide
	{
		LEFT,
		RIGHT,
	}
	
	void OnTriggerEnter(Collider other)
	{
		if (!Validate(other))
		{
			return;
		}

		TileWrapper tileWrapper = GetComponentInParent<TileWrapper>();

		tileWrapper.WrapTiles(m_side);

	}

	private bool Validate(Collider other)
	{
		// We call the player specific trigger Enter
		if (!other.gameObject.CompareTag("PlayerCollider"))
		{
			return false;
		}

		// if it's the wrong layer, fail
		if (other.gameObject.layer != LayerMask.NameToLayer("Ship"))
		{
			Debug.LogWarning(String.Format("{0} is not on the ShipTriggerRegion Layer.", other.name));
			return false;
		}

		return true;
	}
}
