/*
 * Colors a character's shirt, pants and shoes. Awake maps each ElementType to its color component
 * and a default DwarfColor. Update copies each stored DwarfColor's red, green and blue into that
 * component every frame.
 */
using UnityEngine;
using System.Collections.Generic;
using static DwarfGame;
using SelbeRio.Events;

public class Dwarf : MonoBehaviour
{
    public enum ElementType { SHIRT, PANTS, SHOES };

    public _2dxFX_ColorRGB shirt;
    public _2dxFX_ColorRGB pants;
    public _2dxFX_ColorRGB shoes;

    public ParticleSystemEvent goodEffect;
    public GameObject eyes;

    public Dictionary<ElementType, _2dxFX_ColorRGB> elements = new Dictionary<ElementType, _2dxFX_ColorRGB>();
    public Dictionary<ElementType, DwarfColor> elementColors = new Dictionary<ElementType, DwarfColor>();

    /// <summary>
    /// Both dictionaries must hold all three keys before Update runs, since Update reads every key
    /// without checking.
    /// </summary>
    void Awake()
    {
        elements[ElementType.SHIRT] = shirt;
        elements[ElementType.PANTS] = pants;
        elements[ElementType.SHOES] = shoes;

        elementColors[ElementType.SHIRT] = new DwarfColor(0, 0, 0, "white");
        elementColors[ElementType.PANTS] = new DwarfColor(0, 0, 0, "white");
        elementColors[ElementType.SHOES] = new DwarfColor(0, 0, 0, "white");
    }

    /// <summary>
    /// Copies the colors every frame, so the components always follow the stored values.
    /// </summary>
    void Update()
    {
        elements[ElementType.SHIRT]._ColorR = elementColors[ElementType.SHIRT].red;
        elements[ElementType.SHIRT]._ColorG = elementColors[ElementType.SHIRT].green;
        elements[ElementType.SHIRT]._ColorB = elementColors[ElementType.SHIRT].blue;

        elements[ElementType.PANTS]._ColorR = elementColors[ElementType.PANTS].red;
        elements[ElementType.PANTS]._ColorG = elementColors[ElementType.PANTS].green;
        elements[ElementType.PANTS]._ColorB = elementColors[ElementType.PANTS].blue;

        elements[ElementType.SHOES]._ColorR = elementColors[ElementType.SHOES].red;
        elements[ElementType.SHOES]._ColorG = elementColors[ElementType.SHOES].green;
        elements[ElementType.SHOES]._ColorB = elementColors[ElementType.SHOES].blue;
    }

    /// <summary>
    /// Replaces the stored color only. The component shows it on the next Update.
    /// </summary>
    public void setColor(ElementType element, DwarfColor color)
    {
        elementColors[element] = color;
    }
}
