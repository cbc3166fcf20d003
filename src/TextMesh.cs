/*
 * Draws a string as a row of sprite glyphs, one SpriteRenderer per character, with each sprite
 * looked up in a SpriteAtlas by a fixed prefix plus the character. Parse is the entry point. It
 * reuses renderers kept in _list from earlier calls, hides those beyond the new length, and clones
 * target under parent for extra characters. It then scales the object by string length and calls
 * SortList, which lays glyphs side by side and shifts parent to centre the row. Awake must run
 * before Parse because it creates _list.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.U2D;

/// <summary>
/// Per-glyph record: the renderer, the character it shows, and its width in local units after
/// padding is subtracted.
/// </summary>
public class TextMeshData
{
    public SpriteRenderer renderer;
    public string name;
    public float wide;

    public float wideHalf
    {
        get
        {
            return wide * 0.5f;
        }
    }
}

public class TextMesh : MonoBehaviour
{
    public float padding = 0.3f;
    public SpriteAtlas atlas;
    public SpriteRenderer target;
    public Transform parent;

    private int charCount;
    private string strValue = string.Empty;
    private List<TextMeshData> _list;
    /// <summary>
    /// Scale chosen by digit count: the index is the character count minus one, not counting a dot,
    /// clamped to the last entry.
    /// </summary>
    private float[] sizeFloats = new float[5] { 0.5f, 0.4f, 0.3f, 0.23f, 0.2f };
    private Transform _tran;
    private int _order;


    void Awake()
    {
        _list = new List<TextMeshData>();
        _tran = base.transform;
    }

    /// <summary>
    /// Adds to target's current order, so repeated calls accumulate; clones made afterwards copy
    /// target's order, but glyphs already created are not changed.
    /// </summary>
    public void SetSortingOrder(int order)
    {
        _order = order;
        target.sortingOrder += _order;
    }

    public void Parse(string str)
    {
        strValue = str;
        char[] arr = str.ToCharArray();
        charCount = arr.Length;
        if (arr.Length <= _list.Count)
        {
            for (int i = 0; i < arr.Length; i++)
            {
                ChangeTextMesh(arr[i], i);
            }

            for (int i = arr.Length; i < _list.Count; i++)
            {
                _list[i].renderer.gameObject.SetActive(false);
            }
        }
        else
        {
            for (int i = 0; i < _list.Count; i++)
            {
                ChangeTextMesh(arr[i], i);
            }

            for (int i = _list.Count; i < arr.Length; i++)
            {
                TextMeshData data = new TextMeshData();
                data.renderer = GetAtlasSprite(arr[i].ToString());
                SetTextMeshData(arr[i], data, GetAtlasSprite(arr[i].ToString(), data.renderer));
                _list.Add(data);
            }
        }

        bool haveDot = str.Contains(".");
        // Example: "123" gives index 2 and scale 0.3, "12.5" also gives 0.3, and "1234567" clamps
        // 6 to 4 for 0.2; an empty string gives index -1.
        int indexFont = haveDot ? charCount - 2 : charCount - 1;
        indexFont = indexFont < sizeFloats.Length ? indexFont : sizeFloats.Length - 1;
        float size = sizeFloats[indexFont];
        transform.localScale = Vector3.one * size;
        SortList();
    }

    private void ChangeTextMesh(char value, int index)
    {
        // The same character only needs reactivating; otherwise the existing renderer gets the new
        // sprite and its width is recomputed.
        if (value.ToString() == _list[index].name)
        {
            if (!_list[index].renderer.gameObject.activeInHierarchy)
            {
                _list[index].renderer.gameObject.gameObject.SetActive(true);
            }
            return;
        }
        SetTextMeshData(value, _list[index], GetAtlasSprite(value.ToString(), _list[index].renderer));
    }

    private void SetTextMeshData(char value, TextMeshData meshData, SpriteRenderer renderer)
    {
        meshData.name = value.ToString();
        meshData.renderer = renderer;
        // Example: a 60-pixel-wide sprite at x scale 1 with padding 0.3 gives 0.6 - 0.3 = 0.3.
        meshData.wide = meshData.renderer.sprite.rect.width * 0.01f * meshData.renderer.transform.localScale.x - padding;
    }

    private SpriteRenderer GetAtlasSprite(string str)
    {
        SpriteRenderer glyphRenderer = UnityEngine.Object.Instantiate(target);
        glyphRenderer.transform.SetParent(parent);
        glyphRenderer.transform.localPosition = Vector3.zero;
        glyphRenderer.transform.localScale = target.transform.localScale;
        return GetAtlasSprite(str, glyphRenderer);
    }

    private SpriteRenderer GetAtlasSprite(string str, SpriteRenderer renderer)
    {
        Sprite sprite = atlas.GetSprite("bingdu_" + str);
        renderer.sprite = sprite;
        renderer.gameObject.SetActive(true);
        return renderer;
    }

    private void SortList()
    {
        float posX = 0;
        float wide = 0;
        // Each glyph after the first sits one pair of half widths past its left neighbour: widths
        // 0.4, 0.6, 0.4 put glyph 1 at 0.5 and glyph 2 at 1.0, and parent moves to -0.5. Parse
        // leaves the active glyphs as a prefix of _list, so the check only skips the hidden tail.
        for (int i = 1; i < _list.Count; i++)
        {
            if (_list[i].renderer.gameObject.activeSelf)
            {
                wide = _list[i - 1].wideHalf + _list[i].wideHalf;
                posX += wide;
                _list[i].renderer.transform.localPosition = new Vector2(posX, 0);
            }
        }

        parent.localPosition = new Vector2(-posX * 0.5f, 0);
    }
}
