/*
 * Shows a chosen number of flower or balloon elements in a frame and swaps its normal and
 * highlighted backgrounds. showElements hides all elements, turns on the first count elements of
 * the chosen type and records them in activeElements, which BooringPuzzleLevel reads to build
 * voice keys.
 */
using UnityEngine;
using DG.Tweening;
using System.Collections.Generic;
using SelbeRio.GameUtil;
using RandomizerRules = SelbeRio.GameUtil.RandomizerRules;
using SelbeRio.Visual;

public class PuzzleFrame : MonoBehaviour {

    public ObjectSequence[] flowers;
    public ObjectSequence[] baloons;
    public GameObject[] backgroundSprites;
    [ReadOnly]
    public List<ObjectSequence> activeElements;

    //types: 0-flowers, 1-baloons
    public void showElements(int type, int count, int difficulty, int color=0)
    {
        foreach (ObjectSequence flower in flowers)
        {
            flower.gameObject.SetActive(false);
        }
        foreach (ObjectSequence baloon in baloons)
        {
            baloon.gameObject.SetActive(false);
        }

        activeElements = new List<ObjectSequence>();
        ObjectSequence[] target;

        if (type == 0) target = flowers; else target = baloons;
        if (difficulty == 0)
        {
            // Difficulty 0 colors each element from a semi-random picker sized by the first
            // element's child count; count must not exceed the array length.
            Randomizer colorPicker = Randomizer.CreateRandomizer<RandomizerRules.SemiRandom>(1, target[0].children.Length);
            for (int i = 0; i < count; i++)
            {
                activeElements.Add(target[i]);
                target[i].gameObject.SetActive(true);
                target[i].CurrentChildIndex = (uint)(colorPicker.getRandom() - 1);
            }
        }
        else
        {
            for (int i = 0; i < count; i++)
            {
                activeElements.Add(target[i]);
                target[i].gameObject.SetActive(true);
                target[i].CurrentChildIndex = (uint)(color - 1);
            }
        }
    }

    /// <summary>
    /// Index 0 is the normal background, index 1 the highlight; any status other than 1 shows
    /// normal.
    /// </summary>
    public void setHighlight(int status)//0-normal,1-highlight
    {
        if (status == 1)
        {
            backgroundSprites[0].SetActive(false);
            backgroundSprites[1].SetActive(true);
        }
        else
        {
            backgroundSprites[1].SetActive(false);
            backgroundSprites[0].SetActive(true);
        }
    }
}
