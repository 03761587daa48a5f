using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Welrotec.Core.Display;

namespace Welrotec.Core.Fonts
{
    /// <summary>
    /// A line of image text: one glyph object a character, laid out in rows from the para keys.
    /// The glyph art is a blank placeholder.
    /// </summary>
    public class ImageText : DisplayObjectContainer
    {
        public const string alignCenter = "center";

        public string text;
        public string font;
        /// <summary>
        /// The width of the widest laid-out row, in flash px.
        /// </summary>
        public float FontWidth;

        /// <summary>
        /// Glyphs are fontWidth * scale wide; words wrap past rowWidth into rows rowHeight apart
        /// (twice the glyph width by default); offY moves the text down; align centres each row on
        /// the origin; sortLayer and sortId order the glyphs' renderers.
        /// </summary>
        public void Init(string font, string text, Hashtable para)
        {
            this.font = font;
            this.text = text;
            foreach (Transform glyph in transform) Destroy(glyph.gameObject);
            float width = Get(para, "fontWidth", 17) * Get(para, "scale", 1);
            float rowWidth = Get(para, "rowWidth", float.MaxValue), rowHeight = Get(para, "rowHeight", width * 2);
            List<string> rows = new List<string> { "" };
            foreach (string word in text.Split(' '))
            {
                string row = rows[rows.Count - 1];
                if (row.Length > 0 && (row.Length + 1 + word.Length) * width > rowWidth) rows.Add(word);
                else rows[rows.Count - 1] = row.Length == 0 ? word : row + " " + word;
            }
            FontWidth = 0;
            for (int r = 0; r < rows.Count; r++)
            {
                float left = alignCenter.Equals(para["align"]) ? -rows[r].Length * width / 2 : 0;
                FontWidth = Math.Max(FontWidth, rows[r].Length * width);
                for (int i = 0; i < rows[r].Length; i++)
                {
                    GameObject glyph = new GameObject(rows[r][i].ToString());
                    glyph.transform.SetParent(transform, false);
                    glyph.transform.localPosition = new Vector3((left + (i + 0.5f) * width) / 100, -(Get(para, "offY", 0) + r * rowHeight) / 100);
                    MeshRenderer art = glyph.AddComponent<MeshRenderer>();
                    art.sortingLayerName = para.ContainsKey("sortLayer") ? (string)para["sortLayer"] : "Default";
                    art.sortingOrder = para.ContainsKey("sortId") ? (int)para["sortId"] : 0;
                }
            }
        }

        private static float Get(Hashtable para, string key, float value)
        {
            return para.ContainsKey(key) ? Convert.ToSingle(para[key]) : value;
        }
    }
}
