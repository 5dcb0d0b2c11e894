/*
 * Steps a renderer's material color forward or back through colorPresets with wraparound, or jumps
 * straight to a stored index. A single currentIndex is shared by Head, Body and LowerBody, so
 * stepping one item starts from wherever the last change on any item left the index.
 */
using System.Collections.Generic;
using UnityEngine;

public class Apparel : MonoBehaviour
{
    public List<Color> colorPresets = new List<Color>();
    public Renderer Head;
    public Renderer Body;
    public Renderer LowerBody;
    public int currentIndex;
    Color itemColor;

    public void ChangeColor(Renderer itemRenderer, bool isNext)
    {
        if (itemRenderer == null) return;  
        if(isNext)
        {
            // Wraps around at either end, e.g. with 4 presets, stepping forward from index 3 gives
            // 0 and stepping back from 0 gives 3.
            if (currentIndex < colorPresets.Count-1)
            {
                currentIndex++;
            }
            else
            {
                currentIndex = 0;
            }
        }
        else
        {
            if (currentIndex > 0)
            {
                currentIndex--;
            }
            else
            {
                currentIndex = colorPresets.Count-1;
            }
        }
        itemColor = colorPresets[currentIndex];
        itemRenderer.material.color = itemColor;
    }
    public void ChangeColor(Renderer itemRenderer, int savedIndex)
    {
        if (itemRenderer == null) return;
        // savedIndex is used without a range check, so it must lie within colorPresets.
        currentIndex = savedIndex;


        itemColor = colorPresets[currentIndex];
        itemRenderer.material.color = itemColor;
    }
}
