/*
 * Keeps a list of coin pickups that register and deregister themselves by transform, and each
 * frame advances whichever timed effect is active on each one. Callers reach it through Instance,
 * which searches the scene once and caches the result. If no CoinManager exists at the first
 * lookup, it also remembers that, so Instance keeps returning null without searching again.
 */
using System.Collections.Generic;
using UnityEngine;
using MelriLor.Core;
using VacuumShaders.Flow;

public class CoinManager : MonoBehaviour {
    protected static CoinManager s_instance = null;
    static bool unavailable = false;

    public static CoinManager Instance {
        get {
            // Once unavailable is set, this branch is skipped for good, so a CoinManager added to
            // the scene later is never found.
            if (null == s_instance && !unavailable) {
                CoinManager instance = FindObjectOfType(typeof(CoinManager)) as CoinManager;
                if (instance) {
                    s_instance = instance;
                } else {
                    unavailable = true;
                }
            }
            return s_instance;
        }
    }

    //—————————————————————————————————————
    //    Private Fields
    //—————————————————————————————————————
    List<CoinPickUp> m_coinList = new List<CoinPickUp>(40);

    public void Reset() {
        m_coinList.Clear();
    }

    public void RegisterCoin(Transform coinTransform) {
        // Transforms without a CoinPickUp component are ignored, and nothing stops a coin from
        // being added twice.
        CoinPickUp coin = coinTransform.GetComponent<CoinPickUp>();
        if (coin) {
            m_coinList.Add(coin);
        }
    }

    public void DeregisterCoin(Transform coinTransform) {
        CoinPickUp coin = coinTransform.GetComponent<CoinPickUp>();
        if (coin) {
            // List.Remove drops only the first match, so a coin registered twice stays in the list
            // once.
            m_coinList.Remove(coin);
        }
    }

    //—————————————————————————————————————
    //    Main Loop
    //—————————————————————————————————————
	void Update () {
        CheckCoinEffectStops();
	}

    //—————————————————————————————————————
    //    Method: CheckCoinEffectStop
    //    Description: Coin "Effect" are for example:
    //                 - Magnet
    //                 - CoinCache
    // Use "Update" here as a early update prior to UI Display
    //—————————————————————————————————————
    void CheckCoinEffectStops() {
        if (Game.Instance.Ship.gameObject) {
            for (int i = 0; i < m_coinList.Count; ++i) {
                CoinPickUp coinPickup = m_coinList[i];
                // The else-if gives the coin cache effect priority: a coin with both flags set
                // updates only its cache effect this frame.
                if (coinPickup.CoinCacheEffectActive) {
                    coinPickup.UpdateCoinCacheEffect();
                } else if (coinPickup.MagnetEffectActive) {
                    coinPickup.UpdateMagnetEffect();
                }
            }
        }
    }
}
