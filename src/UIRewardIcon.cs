/*
 * Holds the image and text parts of one reward icon and sets each part only when it is assigned.
 * Setting an icon also loads a glow sprite from Resources named after the sprite's texture plus
 * "_glow", so GlowIcon follows every SetNewIcon call.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIRewardIcon : MonoBehaviour
{
    public Image Icon;
    public Image GlowIcon;
    public Text Description;
    public Text Quantity;

    public void SetNewIcon(Sprite sprite)
    {
        if(Icon != null)
        {
            Icon.sprite = sprite;
        }

        if(GlowIcon != null)
        {
            GlowIcon.sprite = Resources.Load<Sprite>(sprite.texture.name + "_glow");
        }
    }

    public void SetNewDescription(string description)
    {
        if(Description != null)
        {
            Description.text = description;
        }
    }

    public void SetQuantity(int quantity)
    {
        if(Quantity != null)
        {
            Quantity.text = Utilities.FormatCurrency(quantity);
        }
    }
}
