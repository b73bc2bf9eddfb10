/// <summary>
/// 复杂文本显示
/// #0普通文本 2个样式的文本(只有普通文本,无点击事件)##
/// #1超链接文本 2个样式的文本(只有超链接文本, 后面跟随点击事件)##
/// #3 进行换行操作  2个样式的文本(换行 ##
/// </summary>
using UnityEngine;
using System.Collections.Generic;
using System;

/// <summary>
/// Parses Text markup into a list of runs, then lays the runs out as child label objects. Runs go
/// left to right, wrap at MaxLength, and each new line moves down in negative y.
/// </summary>
public class UIComplexLabel : UIDisplay
{
    /// <summary>
    /// One run produced by ParseText: a single type, colour and tag for a stretch of text. Generate
    /// turns each non-empty run into one or more labels.
    /// </summary>
    public class Elemet
    {
        public Type type;
        public string text;
        public string tag;
        public Color col;
    }
    /// <summary>
    /// The digit after '#' in the markup is cast straight to this type, so a digit outside 0 to 4
    /// still yields a value. Generate sends every value other than font, emotion and changeLine
    /// down the link path.
    /// </summary>
    public enum Type
    {
        font = 0,
        sprite = 1,
        hyperLink = 2,
        changeLine = 3,
        emotion = 4
    }
    /// <summary>
    /// When true, link runs get a collider, a button scale, a click listener and a ComplexLabelTag.
    /// When false they are still drawn underlined but cannot be clicked.
    /// </summary>
    public bool IsHyperLink = true;
    public byte temp;
    /// <summary>
    /// Default text colour, used for runs before any colour code and restored by '[-]'.
    /// </summary>
    public Color m_FontColor = Color.blue;
    /// <summary>
    /// Receives eventFunction by SendMessage with the clicked link container, whose name is the
    /// link's tag.
    /// </summary>
    public GameObject hyperLinkEventReciver;
    public string eventFunction = "OnHyperLink";
    /// <summary>
    /// Runs built by ParseText and read by Generate; cleared at the start of every parse.
    /// </summary>
    private List<Elemet> elms = new List<Elemet>();
    public UIFont m_Font;
    public UIFont m_VipFont;
    /// <summary>
    /// Source of face symbols: ParseText_CheckFace looks codes up in it, and emotion labels use it
    /// when set, else m_Font.
    /// </summary>
    public UIFont m_FaceFont;
    /// <summary>
    /// Local scale of every text label. Layout widths are divided by Size.x before WrapText so they
    /// are in unscaled font units.
    /// </summary>
    public Vector2 Size = new Vector2(26f, 26f);
    public Vector2 hyLinkDistace = new Vector2(0f, 0.1f);
    /// <summary>
    /// Line width in this object's local units. Zero or below turns wrapping off, so each run is
    /// placed whole on one line.
    /// </summary>
    public float MaxLength = 20f;
    /// <summary>
    /// x where a wrapped line starts once curLine has reached ScaleLine.
    /// </summary>
    public float headScaile = 20f;
    /// <summary>
    /// Scale of emotion labels; each face also takes EmotionSize + 4 when counting how many fit on
    /// a line.
    /// </summary>
    public int EmotionSize = 32;
    public int ScaleLine = 0;
            
    private string text = null;
    public string Text
    {
        get
        {
            return text;
        }
        set
        {
            // Only a changed value is parsed and rebuilt. MaxSize is reset first so it reflects
            // the new layout only.
            if (text != value)
            {
                try
                {
                    if(value == null)
                    { 
                        value = string.Empty;
                    }
                    MaxSize = 0f;
                    text = value;
                    // An empty string skips parsing and generation and only clears the children
                    // of the previous text.
                    if(text != string.Empty)
                    { 
                        ParseText(text);
                        Generate();
                    }
                    else
                    {
                        ClearElem();
                    }
                }
                catch(Exception e)
                {
                     UTools.__LogError( e.Message);
                }
            }
        }
    }

    /// <summary>
    /// Click handler for link containers; go is the container named after the link tag.
    /// DontRequireReceiver makes a receiver without eventFunction be ignored silently.
    /// </summary>
    private void OnHyperLinkClikc(GameObject go)
    {
        if (null != hyperLinkEventReciver)
        {
            hyperLinkEventReciver.SendMessage(eventFunction, go, SendMessageOptions.DontRequireReceiver);
        }
    }

    /// <summary>
    /// 清理自身的 图片 文字 元素
    /// </summary>
    private void ClearElem()
    {
        // Children are copied into a list before destroying, so the loop does not index the
        // transform's children while they are being removed.
        List<GameObject> objs = new List<GameObject>();
        for (int i = 0, imax = transform.childCount; i < imax; ++i)
        {
            Transform t = transform.GetChild(i);
            objs.Add(t.gameObject);
        }
        foreach (GameObject go in objs)
        {
            NGUITools.Destroy(go);
        }
    }


    private void Filter()
    {
    }

    /// <summary>
    /// Number of line breaks taken in the current Generate pass, compared with ScaleLine to pick
    /// the indent.
    /// </summary>
    int curLine = 0;
    /// <summary>
    /// Extra vertical gap added when font and emotion runs wrap. Link wraps and '#3' breaks move
    /// down without it.
    /// </summary>
    private float ClamYPadding = 16.0f;
    /// <summary>
    /// Widest x reached by the layout. Every wrap also raises it to at least MaxLength, because
    /// tempMaxSize has just been reset to MaxLength.
    /// </summary>
    public float MaxSize = 0f;
    /// <summary>
    /// Rebuilds all children from elms. posX and posY are the pen position, tempMaxSize is the
    /// width left on the current line, and beginIndex is how much of elms[index] earlier passes
    /// already placed. index advances only once a run's remaining text is fully placed, so one run
    /// can take several loop passes.
    /// </summary>
    private void Generate()
    {
        // Without a main font nothing is built and the old children stay.
        if (null == m_Font)
        {
            return;
        }
        curLine = 0;
        ClearElem();
        float posX = 0f;
        float posY = 0f;
        int index = 0;
        int beginIndex = 0;
        float tempMaxSize = MaxLength;
        float tempScaleSize=0f;
        while (index < elms.Count)
        {
            Elemet elm = elms[index];
            // Empty runs come from colour codes or '#' markers with no text after them, and
            // produce no object.
            if (string.IsNullOrEmpty(elm.text)==true)
            {
                index++;
                continue;
            }
            //文字
            if (elm.type == Type.font)
            {
                GameObject unit = new GameObject();
                UILabel label = unit.AddComponent<UILabel>();
               
                // A bottom-left pivot makes localPosition the label's lower-left corner, so
                // advancing posX by the printed width puts pieces side by side.
                label.pivot =  UIWidget.Pivot.BottomLeft;
                unit.layer = gameObject.layer;
                unit.transform.parent = transform;
                unit.transform.localPosition = new Vector3(posX, posY, -1f);
                unit.transform.localScale = new Vector3(Size.x, Size.y, 1f);

                // Only the part of the run not placed on earlier lines.
                string txt = elm.text.Substring(beginIndex, elm.text.Length - beginIndex);
                label.font = m_Font;
#region #VIP 文字
                if (null != txt)
                {
                    // The text after its first character is tried as a VIP number. Non-numeric
                    // text makes int.Parse throw, and the empty catch keeps the default font.
                    string subtxt = txt.Substring(1);
                    try
                    {
                        int num = int.Parse(subtxt);

                        if (num > 0 && VIP.dic.ContainsKey(num))
                        {
                            label.font = m_VipFont;
                            Color c = label.effectColor;

                            c.r = 45f / 255f;
                            c.g = 7f / 255f;
                            c.b = 7f / 255f;
                            label.effectColor = c;
                            label.effectStyle = UILabel.Effect.Outline;
                            label.effectDistance = new Vector2(2, 1);
                        }
                    }
                    catch (Exception)
                    {
                    }
                }
#endregion

                // Wraps to one line within the remaining width in font units, so wt is the prefix
                // that fits. Example: tempMaxSize 260 with Size.x 26 gives a width of 10. Wrapping
                // is measured with label.font, which may be the VIP font at this point.
                string wt = label.font.WrapText(txt, tempMaxSize / Size.x, 1, false, UIFont.SymbolStyle.None);

                Vector3 scale = unit.transform.localScale;
                Vector3 size;

                // On a fresh line at least one character is placed so layout always advances.
                if (string.IsNullOrEmpty(wt) && MaxLength > 0 && tempMaxSize >= MaxLength)
                {
                    wt = txt.Substring(0, 1);
                }

                //当前行累计长度已经超过最大长度-开始换行
                if (string.IsNullOrEmpty(wt) && MaxLength > 0)
                {
                    size = m_Font.CalculatePrintedSize("0", true, UIFont.SymbolStyle.Colored);
                    size.x *= scale.x;
                    size.y *= scale.y;
                    posY -= size.y + ClamYPadding;
                    tempMaxSize = MaxLength;
                    curLine++;
                    if (curLine >= ScaleLine)
                        posX = headScaile;
                    else
                        posX =0f;
                    MaxSize = Mathf.Max(tempMaxSize, MaxSize);
                    continue;
                }
                // Only wt fits: place it and add its length to beginIndex. index stays, so the
                // rest of this run is tried on the next pass.
                if (wt.Length < txt.Length && MaxLength > 0)
                {
                    txt = wt;
                    size = m_Font.CalculatePrintedSize(txt, true, UIFont.SymbolStyle.Colored);
                    size.x *= scale.x;
                    size.y *= scale.y;
                    size.z = 1f;
                    beginIndex += txt.Length;
                }
                else if (wt.Length == txt.Length && MaxLength > 0)
                {
                    size = label.font.CalculatePrintedSize(txt, true, UIFont.SymbolStyle.Colored);
                    size.x *= scale.x;
                    size.y *= scale.y;
                    size.z = 1f;
                    beginIndex = 0;
                    index++;
                }
                else
                {
                    size = m_Font.CalculatePrintedSize(txt, true, UIFont.SymbolStyle.Colored);
                    size.x *= scale.x;
                    size.y *= scale.y;
                    size.z = 1f;
                    beginIndex = 0;
                    index++;
                }
                // Probes whether one more '0' would fit after this piece. If not, the next piece
                // starts a new line; this piece keeps the position already set.
                string wtTest = m_Font.WrapText("0", (tempMaxSize - size.x) / Size.x, 1, false, UIFont.SymbolStyle.None);
                if (string.IsNullOrEmpty(wtTest) && MaxLength > 0)
                {
                    posX =0f;
                    posY -= size.y + ClamYPadding;
                    tempMaxSize = MaxLength;
                    MaxSize = Mathf.Max(tempMaxSize, MaxSize);
                    curLine++;
                    if (curLine >= ScaleLine)
                        posX = headScaile;
                }
                else
                {
                    posX += size.x;
                    tempMaxSize -= size.x;
                    MaxSize = Mathf.Max(posX, MaxSize);
                }
                // The object is named after the placed piece, while both tag fields hold the whole
                // run text.
                unit.name = txt;
                ComplexLabelTag complexTag = unit.GetComponent<ComplexLabelTag>();
                if (null == complexTag)
                {
                    complexTag = unit.AddComponent<ComplexLabelTag>();
                }
                complexTag.tagValue = elm.text;
                complexTag.stValue = elm.text;
                label.text = txt;
                label.color = elm.col;
                continue;
            }
            else if (elm.type == Type.emotion) //表情
            {
                // Faces are counted as three characters each, matching the '&' plus two characters
                // that ParseText takes per face.
                int emotionSize = EmotionSize;
                string str = elm.text.Trim();
                str = str.Substring(beginIndex, str.Length - beginIndex);
                int emotionNum = str.Length / 3;
                // Example: MaxLength 200, posX 60 and EmotionSize 32 give (200 - 60) / 36 = 3
                // faces on this line.
                int num = Mathf.Min(emotionNum, (int)((MaxLength - posX) / (emotionSize + 4)));
                // No room: move down by the face height plus padding and start at headScaile. All
                // remaining faces of the run go on the new line at once without another split.
                if (num <= 0)
                {
                    posY -= (emotionSize + ClamYPadding);
                    posX = headScaile;
                    num = emotionNum;
                    index++;
                    beginIndex = 0;
                }
                else if (emotionNum > num)
                {
                    str = str.Substring(0, num * 3);
                    beginIndex = num * 3;
                }
                else
                {
                    index++;
                    beginIndex = 0;
                }
                GameObject localEmotion = new GameObject();
                UILabel label = localEmotion.AddComponent<UILabel>();
                label.pivot = UIWidget.Pivot.BottomLeft;
                localEmotion.layer = gameObject.layer;
                localEmotion.transform.parent = transform;
                localEmotion.transform.localPosition = new Vector3(posX, posY, -1f);
                localEmotion.transform.localScale = new Vector3(emotionSize, emotionSize, 1f);
                if (null == m_FaceFont)
                {
                    label.font = m_Font;
                }
                else
                {
                    label.font = m_FaceFont;
                }

                // Puts a space before every code and trims the leading one; for example "&ab&cd"
                // becomes "&ab &cd".
                str = str.Replace("&", " &");
                label.text = str.Trim();

                Vector3 localScale = localEmotion.transform.localScale;
                Vector3 size = Vector3.zero;
                size = label.font.CalculatePrintedSize(label.text, true, UIFont.SymbolStyle.Colored);
                size.x *= localScale.x;
                size.y *= localScale.y;
                size.z = 1f;

                posX += size.x;
                // Remaining width is recomputed from posX rather than decremented, and emotion
                // runs never change curLine.
                tempMaxSize = MaxLength - posX;

                MaxSize = Mathf.Max(posX, MaxSize);

                continue;
            }
            else if (elm.type == Type.changeLine)
            {
                // Forced break from a '#3' run: zero width left, move down one text line without
                // padding, and go back to x = 0 with no indent. Like every run, it is skipped when
                // its text is empty, so it needs at least one character before the closing '#';
                // that text is not drawn.
                tempMaxSize = 0;
                beginIndex = 0;
                Vector3 size = m_Font.CalculatePrintedSize("0", true, UIFont.SymbolStyle.None);
                Vector3 localScale = new Vector3(Size.x, Size.y, 1f);
                size.x *= localScale.x;
                size.y *= localScale.y;
                posY -= size.y;
                posX = 0f;
                index++;
                MaxSize = Mathf.Max(MaxSize, tempScaleSize);
                continue;
            }
            else
            {
                // Link, sprite and out-of-range types are drawn as an underlined label inside a
                // container. The container holds the position, the name taken from the tag, and
                // the click parts.
                GameObject goAll = new GameObject();
                goAll.layer = gameObject.layer;
                if (IsHyperLink)
                {
                    goAll.AddComponent<UIButtonScale>();
                    goAll.AddComponent<BoxCollider2D>();
                    goAll.AddComponent<UIEventListener>();
                }


                GameObject unit = new GameObject();
                unit.layer = gameObject.layer;
                UILabel label = unit.AddComponent<UILabel>();
                
                label.pivot = UIWidget.Pivot.BottomLeft;

                // The label sits at the container's origin with scale Size. The container keeps
                // scale one, so sizes computed as printed size times the label's scale are in the
                // container's units.
                unit.transform.parent = goAll.transform;
                goAll.transform.parent = transform;
                goAll.transform.localPosition = new Vector3(posX, posY, -1f);
                goAll.transform.localScale = Vector3.one;
                goAll.name = elm.tag;

                label.font = m_Font;
                label.transform.localScale = new Vector3(Size.x, Size.y, 1f);
                string txt = elm.text.Substring(beginIndex, elm.text.Length - beginIndex);
                label.effectColor = elm.col;
                label.effectStyle = UILabel.Effect.BottomeLine;
                label.effectDistance = hyLinkDistace;
                if (IsHyperLink)
                {
                    UIEventListener listener = goAll.gameObject.GetComponent<UIEventListener>();
                    listener.onClick = OnHyperLinkClikc;
                }
                // Same wrap test as for font runs, but without the forced first character on a
                // fresh line.
                string wt = m_Font.WrapText(txt, tempMaxSize / Size.x, 1, false);
                Vector3 scale = label.transform.localScale;
                Vector3 size;

                //当前行累计长度已经超过最大长度-开始换行
                if (string.IsNullOrEmpty(wt) && MaxLength > 0)
                {
                    size = label.font.CalculatePrintedSize("0", true, UIFont.SymbolStyle.None);
                    size.x *= scale.x;
                    size.y *= scale.y;
                    posX = headScaile;
                    posY -= size.y;
                    tempMaxSize = MaxLength;
                    curLine++;
                    if (curLine >= ScaleLine)
                        posX = headScaile;
                    MaxSize = Mathf.Max(tempMaxSize, MaxSize);

                    continue;
                }
                if (wt.Length < txt.Length && MaxLength > 0)
                {
                    txt = wt;
                    size = label.font.CalculatePrintedSize(txt, true, UIFont.SymbolStyle.None);
                    size.x *= scale.x;
                    size.y *= scale.y;
                    size.z = 1f;
                    beginIndex += txt.Length;
                }
                else if (wt.Length == txt.Length && MaxLength > 0)
                {
                    size = label.font.CalculatePrintedSize(txt, true, UIFont.SymbolStyle.None);
                    size.x *= scale.x;
                    size.y *= scale.y;
                    size.z = 1f;
                    beginIndex = 0;
                    index++;
                }
                else
                {
                    size = label.font.CalculatePrintedSize(txt, true, UIFont.SymbolStyle.None);
                    size.x *= scale.x;
                    size.y *= scale.y;
                    size.z = 1f;
                    beginIndex = 0;
                    index++;
                }
                string wtTest = m_Font.WrapText("0", (tempMaxSize - size.x) / Size.x, 1, false);

                // Unlike the font path, link wraps always indent to headScaile and add no padding.
                if (string.IsNullOrEmpty(wtTest) && MaxLength > 0)
                {
                    posX = headScaile;
                    posY -= size.y;
                    tempMaxSize = MaxLength;
                    curLine++;
                    if (curLine >= ScaleLine)
                        posX = headScaile;
                    MaxSize = Mathf.Max(tempMaxSize, MaxSize);
                }
                else
                {
                    posX += size.x;
                    tempMaxSize -= size.x;
                    MaxSize = Mathf.Max(posX, MaxSize);
                }

                label.text = txt;
                label.color = elm.col;

                Vector3 localScale = label.transform.localScale;
                Vector3 localSize = label.font.CalculatePrintedSize(txt, true, UIFont.SymbolStyle.None);
                localSize.x *= localScale.x;
                localSize.y *= localScale.y;
                localSize.z = 1f;


                //锚点标题设置
                UISprite bg = goAll.GetComponentInChildren<UISprite>();
                if (null != bg)
                {
                    bg.transform.localScale = new Vector3(localSize.x, localSize.y, 1f);
                }
                if (IsHyperLink)
                {
                    // With the bottom-left pivot the label spans from (0,0) to its size, so the
                    // box is centred at half size. For example, a 120 by 30 label gets centre
                    // (60,15) and size (120,30).
                    goAll.GetComponent<BoxCollider2D>().center = new Vector3(localSize.x / 2, localSize.y / 2);
                    goAll.GetComponent<BoxCollider2D>().size = new Vector3(localSize.x, localSize.y);

                    ComplexLabelTag complexTag = goAll.GetComponent<ComplexLabelTag>();
                    if (null == complexTag)
                    {
                        complexTag = goAll.AddComponent<ComplexLabelTag>();
                    }
                    // tagValue holds the link tag and stValue the full run text, not just this
                    // piece.
                    complexTag.tagValue = elm.tag;
                    complexTag.stValue = elm.text;
                }
                //锚点end
                continue;
            }
        }

        Debug.Log("X=" + posX);
    }

    private void OnFontLoaded(UnityEngine.Object assert, System.Object arg)
    {
        UTools.__LogInfo("" + assert.ToString() + "============" + arg);
    }

    /// <summary>
    /// Linear search of the face font's symbol sequences for an exact match; false when there is no
    /// face font.
    /// </summary>
    private bool ParseText_CheckFace(string strFaceKey)
    {
        if (null != m_FaceFont)
        {
            int iMax = m_FaceFont.symbols.Count;
            for (int i = 0; i < iMax; i++)
            {
                if (m_FaceFont.symbols[i].sequence.Equals(strFaceKey))
                {
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Splits text into runs. '[rrggbb]' opens a run in that colour and '[-]' one in m_FontColor.
    /// '#d&lt;tag&gt;...#' is a run of type d with an optional tag, ended by the next '#'. '&amp;'
    /// plus two characters is a face when m_FaceFont has that sequence, and other characters go to
    /// font runs. Example: "ab[ff0000]cd[-]#2&lt;id&gt;go#" gives font "ab", font "cd" in that
    /// colour, one empty run, and hyperLink "go" with tag "id".
    /// </summary>
    private void ParseText(string text)
    {
        Color col = m_FontColor;
        Type type = Type.font;  
        string tag = string.Empty;
        Elemet elm = null;
        elms.Clear();
        int index = 0;
        int fashion =0;
        while (index < text.Length)
        {
            char c = text[index];
            // The first character opens the first run; each branch below handles its markup with
            // no run before it.
            if (null == elm)
            {
                elm = new Elemet();
                elm.col = col;
                // A colour code at the very start changes col and the colour of the element
                // created above.
                if (c == '[' && (index + 7) < text.Length && text[index + 7] == ']')
                {
                    string s = text.Substring(index + 1, 6);
                    col = NGUITools.ParseColor(s, 0);
                    elm.col = col;
                    index += 8;
                }
                else if (c == '&')
                {
                    string sj = string.Empty + c;
                    sj = sj + text[index];
                    if (ParseText_CheckFace(sj))
                    {
                        elm.type = Type.emotion;
                    }
                    else
                    {
                        elm.type = Type.font;
                    }
                    type = elm.type; 
                    
                }
                else if (c == '#')
                {
                    index++;
                    c = text[index];
                    // A non-digit after '#' fails TryParse, which gives 0 and so a font run.
                    int.TryParse(c.ToString(), out fashion);
                    elm.type = (Type)fashion;
                    type = elm.type; //记录样式
                    index++;
                    c = text[index];
                    // An optional '<...>' right after the digit is the tag; index then points past
                    // '>'.
                    if (c == '<')
                    {
                        for (int i = index + 1; i < text.Length; ++i)
                        {
                            c = text[i];
                            if (c != '>')
                            {
                                elm.tag = elm.tag + c;
                            }
                            else
                            {
                                index = i + 1;
                                break;
                            }
                        }
                    }

 
                    tag = elm.tag;
 
                    // Reads the section body up to the next '#'. Colour codes inside it split it
                    // into runs that keep the same type and tag.
                    int tempIndex = index;
                    while (tempIndex < text.Length)
                    {
                        c = text[tempIndex];
                        if (c == '[' && (tempIndex + 7) < text.Length && text[tempIndex + 7] == ']')
                        {
                            string s = text.Substring(tempIndex + 1, 6);
                            col = NGUITools.ParseColor(s, 0);
                            tempIndex += 8;
                            if (null != elm)
                            {
                                elms.Add(elm);
                            }
                            elm = new Elemet();
                            elm.col = col;
                            elm.type = type;
                            elm.tag = tag;
                        }
                        else if (c == '[' && (tempIndex + 2) < text.Length && text[tempIndex + 2] == ']' && text[tempIndex + 1] == '-')
                        {
                            tempIndex += 3;
                            if (null != elm)
                            {
                                elms.Add(elm);
                            }
                            elm = new Elemet();
                            elm.type = type;
                            col = m_FontColor;
                            elm.col = col;
                             elm.tag = tag;
                        }
                        else if (c != '#')
                        {
                            elm.text += c;
                            tempIndex++;
                        }
                        else
                        {
                            // index moves past the closing '#'.
                            index = tempIndex + 1;
                            break;
                        }
                    }

                }
                else
                {
                    elm.type = Type.font;
                    type = Type.font;
                    elm.text += c;
                    index++;
                }
            }
            else if (c == '[' && (index + 7) < text.Length && text[index + 7] == ']')
            {
                string s = text.Substring(index + 1, 6);
                col = NGUITools.ParseColor(s, 0);
                index += 8;
                if (null != elm)
                {
                    elms.Add(elm);
                }
                elm = new Elemet();
                elm.col = col;
                elm.type = type; //记录样式
                elm.tag = tag;
            }
            else if (c == '[' && (index + 2) < text.Length && text[index + 2] == ']' && text[index + 1] == '-')
            { 
                //接上后恢复原本样式
                index += 3;
                col = m_FontColor;
                if (null != elm)
                {
                    elms.Add(elm);
                }
                elm = new Elemet();
                elm.type = type; //记录样式
                col = m_FontColor;
                elm.col = col;
                elm.tag = tag;
            } 
            else if (c == '#')
            {
                index++;
                // A '#' as the last character ends parsing; the current run is still added after
                // the loop.
                if (index >= text.Length)
                {
                    break;
                }
                // Closes the current run, even when empty, before the section starts.
                elms.Add(elm);
                c = text[index];
                elm = new Elemet();
                elm.col = col;
                int.TryParse(c.ToString(), out fashion);
                elm.type = (Type)fashion;
                type = elm.type; //记录样式
                index++;
                c = text[index];
                if (c == '<')
                {
                    for (int i = index + 1; i < text.Length; ++i)
                    {
                        c = text[i];
                        if (c != '>')
                        {
                            elm.tag = elm.tag + c; 
 
                        }
                        else
                        {
                            index = i + 1;
                            break;
                        }
                    }
                }
 
                int tempIndex = index;
                tag = elm.tag;
                while (tempIndex < text.Length)
                {
                    c = text[tempIndex];
                    if (c == '[' && (tempIndex + 7) < text.Length && text[tempIndex + 7] == ']')
                    {
                        string s = text.Substring(tempIndex + 1, 6);
                        col = NGUITools.ParseColor(s, 0);
                        tempIndex += 8;
                        if (null != elm)
                        {
                            elms.Add(elm);
                        }
                        elm = new Elemet();
                        elm.col = col;
                        elm.type = type;
                        elm.tag = tag;
                    }
                    else if (c == '[' && (tempIndex + 2) < text.Length && text[tempIndex + 2] == ']' && text[tempIndex + 1] == '-')
                    {
                            col = m_FontColor;
                            tempIndex += 3;
                        if (null != elm)
                        {
                            elms.Add(elm);
                        }
                        elm = new Elemet();
                        elm.type = type;
                        col = m_FontColor;
                        elm.col = col;
                        elm.tag = tag;
                    }
                    else if (c != '#')
                    {
                        elm.text += c;
                        tempIndex++;
                    }
                    else
                    {
                        index = tempIndex + 1;
                        break;
                    }
                }
            }
            else if (c == '&')
            {
                string sj = string.Empty + c;
                // With fewer than three characters left, the '&' becomes text in a new font run.
                if (text.Length - index < 3)
                {
                    elms.Add(elm);
                    elm = new Elemet();
                    elm.col = col;
                    elm.type = Type.font;
                    elm.text += c;
                    index++;
                }
                else
                {
                    index++;
                    sj = sj + text[index];
                    sj = sj + text[index + 1];
                    if (ParseText_CheckFace(sj))
                    {
                        // A matching face joins the current run if it is already an emotion run,
                        // so consecutive faces share one run. index then skips the two code
                        // characters.
                        if (elm.type == Type.emotion)
                        {
                            elm.text += sj;
                        }
                        else
                        {
                            elms.Add(elm);
                            elm = new Elemet();
                            elm.col = col;
                            elm.type = Type.emotion;
                            elm.text = sj;
                        }

                        index += sj.Length - 1;
                    }
                    else if (null != elm && elm.type != Type.emotion)
                    {
                        elm.text += c;
                    }
                    else
                    {
                        elms.Add(elm);
                        elm = new Elemet();
                        elm.col = col;
                        elm.type = Type.font;
                        elm.text += c;
                    }
                }
            }
            else if (elm.type == Type.font)
            {
                elm.text += c;
                index++;
            }
            else
            {
                elms.Add(elm);
                elm = new Elemet();
                elm.col = col;
                elm.type = Type.font;
                elm.text += c;
                index++;
            }
        }
        if (null != elm)
        {
            elms.Add(elm);
        }
        Filter();
    }

    private void Start()
    {

    }

    /// <summary>
    /// Logs each run's type and text.
    /// </summary>
    private void Print()
    {
        foreach (Elemet e in elms)
        {
            UTools.__LogInfo("type:" + e.type + "   text:" + e.text);
        }
    }
}
