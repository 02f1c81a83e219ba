/*
 * Reads and writes a balance straight through PlayerPrefs on each access, with no cached copy, and
 * raises one event shared by all currencies after every write.
 */
using System;
using UnityEngine;

namespace Profile
{
    /// <summary>
    /// One currency balance, kept under its own PlayerPrefs key.
    /// </summary>
    public class ProfileCurrency
    {
        /// <summary>
        /// Static, so a listener hears changes to every currency and gets only the new balance, not
        /// which currency changed.
        /// </summary>
        public static event Action<int> CurrencyChangedEvent;

        private readonly string m_key;

        public ProfileCurrency(string key)
        {
            m_key = key;
        }

        public int Current
        {
            get { return PlayerPrefs.GetInt(m_key, 0); }
            set
            {
                PlayerPrefs.SetInt(m_key, value);
                if (CurrencyChangedEvent != null)
                {
                    CurrencyChangedEvent(value);
                }
            }
        }

        public void Increase(int amount, ProfileCurrency.ChangeType changeType, bool save = false)
        {
            Change(amount, save);
        }

        public void Spend(int amount, ProfileCurrency.ChangeType changeType, bool save)
        {
            Change(-amount, save);
        }

        public bool CanAfford(int amount)
        {
            return Current >= amount;
        }

        /// <summary>
        /// Goes through Current's setter, so the event fires for every change; for example, a
        /// balance of 10 and Spend(3) store 7 and raise 7. No lower bound is applied to the result.
        /// </summary>
        private void Change(int amount, bool save)
        {
            Current += amount;
            if (save)
            {
                PlayerProfile.Save();
            }
        }

        public enum ChangeType
        {
            Awarded,
            Spent,
        }
    }
}
