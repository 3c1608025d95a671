/*
 * Shows five owned-item slots, each bound to one entry of SaveLoad.instance.shopitem_buy; slots 1
 * to 5 read entries 0, 3, 2, 1 and 6. Start shows the icon and count of each slot whose count is
 * above zero. Update compares each entry with the last count it saw. On a change, it hides the
 * slot when the count falls to zero or below, or else rewrites and commits the count text. The
 * pre_ fields hold that last-seen state, so a slot is touched only when its entry changes.
 */
using UnityEngine;

public class game_useitembox : MonoBehaviour 
{
    /// <summary>
    /// Start only enables these renderers and Update only disables them. A change to a positive
    /// count only updates the text.
    /// </summary>
    public tk2dSprite item_1;
    public tk2dSprite item_2;
    public tk2dSprite item_3;
    public tk2dSprite item_4;
    public tk2dSprite item_5;

    public tk2dTextMesh item_1num;
    public tk2dTextMesh item_2num;
    public tk2dTextMesh item_3num;
    public tk2dTextMesh item_4num;
    public tk2dTextMesh item_5num;

    /// <summary>
    /// Last counts seen for slots 1 to 5, compared each frame against shopitem_buy to detect a
    /// change.
    /// </summary>
    int pre_item1Num;
    int pre_item2Num;
    int pre_item3Num;
    int pre_item4Num;
    int pre_item5Num;
    
    // Use this for initialization
    void Start ()
    {
        // Slot order differs from entry order: slot 2 reads entry 3 and slot 4 reads entry 1.
        pre_item1Num = SaveLoad.instance.shopitem_buy[0];
        pre_item2Num = SaveLoad.instance.shopitem_buy[3];
        pre_item3Num = SaveLoad.instance.shopitem_buy[2];
        pre_item4Num = SaveLoad.instance.shopitem_buy[1];
        pre_item5Num = SaveLoad.instance.shopitem_buy[6];

        // A slot whose count is zero or below is left as it was set up in the scene.
        if (pre_item1Num > 0)
        {
            item_1.renderer.enabled = true;
            item_1num.renderer.enabled = true;
            item_1num.text = "" + SaveLoad.instance.shopitem_buy[0];
            // Commit makes the tk2dTextMesh rebuild its shown text after the change.
            item_1num.Commit();
        }
        if (pre_item2Num > 0)
        {
            item_2.renderer.enabled = true;
            item_2num.renderer.enabled = true;
            item_2num.text = "" + SaveLoad.instance.shopitem_buy[3];
            item_2num.Commit();
        }
        if (pre_item3Num > 0)
        {
            item_3.renderer.enabled = true;
            item_3num.renderer.enabled = true;
            item_3num.text = "" + SaveLoad.instance.shopitem_buy[2];
            item_3num.Commit();
        }
        if (pre_item4Num > 0)
        {
            item_4.renderer.enabled = true;
            item_4num.renderer.enabled = true;
            item_4num.text = "" + SaveLoad.instance.shopitem_buy[1];
            item_4num.Commit();
        }
        if (pre_item5Num > 0)
        {
            item_5.renderer.enabled = true;
            item_5num.renderer.enabled = true;
            item_5num.text = "" + SaveLoad.instance.shopitem_buy[6];
            item_5num.Commit();
        }
    }

    // Update is called once per frame
    void Update()
    {
        // Work happens only on a change, so an unchanged count costs one comparison per frame.
        if (pre_item1Num != SaveLoad.instance.shopitem_buy[0])
        {
            pre_item1Num = SaveLoad.instance.shopitem_buy[0];
            // Zero or below hides both the icon and the number, and the old text is left in place.
            if (pre_item1Num <= 0)
            {
                item_1.renderer.enabled = false;
                item_1num.renderer.enabled = false;
            }
            else
            {
                item_1num.text = "" + pre_item1Num;
                item_1num.Commit();
            }
        }

        if (pre_item2Num != SaveLoad.instance.shopitem_buy[3])
        {
            pre_item2Num = SaveLoad.instance.shopitem_buy[3];
            if (pre_item2Num <= 0)
            {
                item_2.renderer.enabled = false;
                item_2num.renderer.enabled = false;
            }
            else
            {
                item_2num.text = "" + pre_item2Num;
                item_2num.Commit();
            }
        }

        if (pre_item3Num != SaveLoad.instance.shopitem_buy[2])
        {
            pre_item3Num = SaveLoad.instance.shopitem_buy[2];
            if (pre_item3Num <= 0)
            {
                item_3.renderer.enabled = false;
                item_3num.renderer.enabled = false;
            }
            else
            {
                item_3num.text = "" + pre_item3Num;
                item_3num.Commit();
            }
        }

        if (pre_item4Num != SaveLoad.instance.shopitem_buy[1])
        {
            pre_item4Num = SaveLoad.instance.shopitem_buy[1];
            if (pre_item4Num <= 0)
            {
                item_4.renderer.enabled = false;
                item_4num.renderer.enabled = false;
            }
            else
            {
                item_4num.text = "" + pre_item4Num;
                item_4num.Commit();
            }
        }

        if (pre_item5Num != SaveLoad.instance.shopitem_buy[6])
        {
            pre_item5Num = SaveLoad.instance.shopitem_buy[6];
            if (pre_item5Num <= 0)
            {
                item_5.renderer.enabled = false;
                item_5num.renderer.enabled = false;
            }
            else
            {
                item_5num.text = "" + pre_item5Num;
                item_5num.Commit();
            }
        }
    }
}
