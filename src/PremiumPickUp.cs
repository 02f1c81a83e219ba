using MelriLor.Core;
using UnityEngine;

/// <summary>
/// A premium shard placed on the track; the ship collects it once, by its index.
/// </summary>
public class PremiumPickUp : MonoBehaviour
{
    public int PickupIndex { get; set; }

    private void OnTriggerEnter(Collider other)
    {
        if (!other.gameObject.CompareTag("PlayerCollider"))
        {
            return;
        }
        Singleton<PremiumManager>.Instance.Collect(PickupIndex);
        gameObject.SetActive(false);
    }
}
