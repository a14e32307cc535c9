/*
 * Keeps the item bar: each public item method hands the picked item's sprite to ShowItem, which
 * walks itemSlots and writes itemCounts at the same index, so itemCounts needs an entry for every
 * slot.
 */
using UnityEngine;
using UnityEngine.UI;

public class Ui : MonoBehaviour
{
    [SerializeField] private Image[] itemSlots;
    [SerializeField] private Text[] itemCounts;

    public void Water(Sprite sprite)
    {
        ShowItem(sprite);
    }

    public void Dice(Sprite sprite)
    {
        ShowItem(sprite);
    }

    public void Ring(Sprite sprite)
    {
        ShowItem(sprite);
    }

    public void Jack(Sprite sprite)
    {
        ShowItem(sprite);
    }

    public void Queen(Sprite sprite)
    {
        ShowItem(sprite);
    }

    public void King(Sprite sprite)
    {
        ShowItem(sprite);
    }

    public void Glasses(Sprite sprite)
    {
        ShowItem(sprite);
    }

    public void Necklace(Sprite sprite)
    {
        ShowItem(sprite);
    }

    public void Pool(Sprite sprite)
    {
        ShowItem(sprite);
    }

    public void Ace(Sprite sprite)
    {
        ShowItem(sprite);
    }

    public void Diamond(Sprite sprite)
    {
        ShowItem(sprite);
    }

    public void Deck(Sprite sprite)
    {
        ShowItem(sprite);
    }

    public void Phone(Sprite sprite)
    {
        ShowItem(sprite);
    }

    private void ShowItem(Sprite sprite)
    {
        // A further pick of an item in the bar raises its count; a new item takes the next free
        // slot with a count of 1.
        for (int i = 0; i < itemSlots.Length; i++)
        {
            // Sprites are matched by reference, not by name.
            if (itemSlots[i].sprite == sprite)
            {
                // The count text must already hold a number, which the "1" written below ensures.
                itemCounts[i].text = (int.Parse(itemCounts[i].text) + 1).ToString();
                return;
            }
            // Slots fill front to back, so the first empty slot means the sprite is not in the bar
            // yet; with every slot full and no match, the item is not shown.
            if (itemSlots[i].sprite == null)
            {
                itemSlots[i].sprite = sprite;
                itemCounts[i].text = "1";
                return;
            }
        }
    }
}
