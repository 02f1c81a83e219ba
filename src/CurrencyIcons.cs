/*
 * Asset that holds the sprite shown for each currency type.
 */
using UnityEngine;

public class CurrencyIcons : ScriptableObject
{
    public Sprite Premium;
}
