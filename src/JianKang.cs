/*
 * Loads news rows from a database and builds the list and detail views from them. BingData starts
 * a coroutine that queries one numeric category and replaces this object's children with one Item
 * clone per row. newdescript is reached by SendMessage with "<category>_<id>". It queries one
 * article, fills the header texts and turns the description HTML into text and image clones under
 * neirong. Each row arrives as a '|'-separated string indexed by the cols or colls enum.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using HtmlAgilityPack;

public class JianKang : MonoBehaviour
{
    public GameObject Item;
    public GameObject BG;
    public GameObject Alltest;
    public GameObject discript;
    public Text title;
    public Text time;
    public Text author;
    public GameObject neirong;
    public Scrollbar _Scrollbar;
    public GameObject discription_wenzi;
    public GameObject discription_Image;
    // Use this for initialization
    void Start()
    {

    }

    /// <summary>
    /// Accepts only strings that parse as a long, so "12" passes while "12a" or an empty string
    /// fails.
    /// </summary>
    private static bool IsNumber(string value)
    {
        long number;
        return long.TryParse(value, out number);
    }

    #region 主界面数据源绑定
    public void BingData(string fenlei)
    {
        StartCoroutine(StartBingData(fenlei));
    }
    /// <summary>
    /// 按分类获取新闻数据
    /// </summary>
    /// <param name="fenlei"></param>
    /// <returns></returns>
    IEnumerator StartBingData(string fenlei)
    {
        // A non-numeric category ends the coroutine before any query runs or any child is touched.
        if (!IsNumber(fenlei))
        {
            yield break;
        }
        string sql = string.Format("SELECT id,title,created_at FROM news where category=" + fenlei);
        // The column list is joined with '~' in cols enum order, so the split indices title=0,
        // created_at=1 and id=2 match the fields of each returned row.
        string _cols = string.Format("{0}~{1}~{2}", cols.title.ToString(), cols.created_at.ToString(),cols.id.ToString());
        // Waits for the query coroutine to finish before reading MysqlData.SelectTable, which
        // holds the rows it produced.
        yield return StartCoroutine(MysqlData.MySqlExecuteQuery(GbValue.WSIP, _cols, sql));
        ArrayList _JianKang = MysqlData.SelectTable;
        if (this.transform.childCount != 0)
        {
            
            for (int i = 0; i < this.transform.childCount; i++)
            {
                GameObject.DestroyObject(this.transform.GetChild(i).gameObject);
            }
        }
        for (int i = 0; i < _JianKang.Count; i++)
        {
            GameObject saiShi = Instantiate(Item);
            saiShi.transform.parent = this.transform;
            // The name carries both keys: category "3" and row "A|B|17" give "Name_3_17", which
            // toXiangXiYe and testfind split on '_' to rebuild "3_17".
            saiShi.transform.name = "Name_"+fenlei+"_"+_JianKang[i].ToString().Split('|')[(int)cols.id];
            saiShi.transform.localScale = new Vector3(1, 1, 1);

            saiShi.transform.Find("wenzhang_Introduce").GetComponent<Text>().text = _JianKang[i].ToString().Split('|')[(int)cols.title];

            saiShi.transform.Find("wenzhang_Time").GetComponent<Text>().text = _JianKang[i].ToString().Split('|')[(int)cols.created_at];
        }
        StopCoroutine(StartBingData(fenlei));
    }
    #endregion

    #region 新闻详情界面
    /// <summary>
    /// 按序号获取新闻数据
    /// </summary>
    /// <param name="all"></param>
    /// <returns></returns>
    IEnumerator newdescript(string all)
    {
        // all is expected as "<category>_<id>", so "3_17" gives category 3 and id 17; both parts
        // must be numeric or the coroutine stops with no change to the UI.
        Debug.Log(all.Split('_')[0] + "??????" + all.Split('_')[1]);
        if (!IsNumber(all.Split('_')[0]) || !IsNumber(all.Split('_')[1]))
        {
            yield break;
        }
        string sql = string.Format("SELECT title,created_at,author,description FROM news where category=" + all.Split('_')[0] + " and id=" + all.Split('_')[1]);
        string _cols = string.Format("{0}~{1}~{2}~{3}", colls.title.ToString(), colls.created_at.ToString(), colls.author.ToString(),colls.description.ToString());
        yield return StartCoroutine(MysqlData.MySqlExecuteQuery(GbValue.WSIP, _cols, sql));
        ArrayList _JianKang = MysqlData.SelectTable;
        //把详细界面打开
        discript.SetActive(true);
        for (int i = 0; i < _JianKang.Count; i++)
        {
            title.text = _JianKang[i].ToString().Split('|')[(int)colls.title];
            time.text = _JianKang[i].ToString().Split('|')[(int)colls.created_at];
            author.text= _JianKang[i].ToString().Split('|')[(int)colls.author];
            //清空之前生成的对象
            for (int y = 0; y < neirong.transform.childCount; y++)
            {
                if (neirong.transform.GetChild(y).name.Contains("Clone"))
                {
                    Destroy(neirong.transform.GetChild(y).gameObject);
                }
            }
            //解析新闻html格式
            HtmlDocument _htmlDocument = new HtmlDocument();
            // Splitting with a limit of 4 keeps any '|' inside the HTML description within the
            // last field instead of cutting it off.
            _htmlDocument.LoadHtml(_JianKang[i].ToString().Split(new char[] { '|' }, 4)[(int)colls.description]);
            HtmlNode rootNode = _htmlDocument.DocumentNode;
            HtmlNode paragraph=null;
            // SelectNodes returns null when there is no <p> node, and the empty collection then
            // makes the loop do nothing.
            foreach (HtmlNode p in rootNode.SelectNodes("//p") ?? new HtmlNodeCollection(rootNode))
            {
                //LoadHtml 包含html标签的会有转换问题
                //下句转换 "&lt; p &gt;1去啊啊去啊<br />&lt;/ p &gt;" to "<p>1去啊啊去啊<br /></p>"
                paragraph = HtmlNode.CreateNode("<div>" + p.InnerHtml + "</div>");//一个段落可有多个节点（多张图片）
                // A text clone is made only for paragraphs with non-whitespace text, but the image
                // search below runs for every paragraph.
                if (!p.InnerText.Trim().Equals(String.Empty))
                {
                    GameObject wen_zi = Instantiate(discription_wenzi);
                    wen_zi.GetComponent<Text>().text = p.InnerText.Trim();
                    wen_zi.transform.parent = neirong.transform;
                    wen_zi.transform.localScale = new Vector3(1, 1, 1);
                    
                }
                int imgcount = 0;
                HtmlNodeCollection img = new HtmlNodeCollection(HtmlNode.CreateNode(string.Empty));
                // SelectNodes returns null when nothing matches, so reading Count throws and the
                // catch treats that case as zero images.
                try
                {
                    img = paragraph.SelectNodes("//img");
                    imgcount = img.Count;
                   
                }
                catch (Exception e)
                {
                    imgcount = 0;
                }
                
                if (imgcount > 0)
                {
                    foreach (HtmlNode item in img)
                    {
                        string ImageString = item.Attributes["src"].Value;
                        if (!ImageString.Trim().Equals(String.Empty))
                        {                         
                            // Each image is downloaded in turn and the coroutine waits for it, so
                            // images appear in paragraph order; a failed download is skipped
                            // without a clone.
                            WWW myWWW = new WWW(ImageString);
                            yield return myWWW;
                            if (myWWW.error == null)
                            {
                                GameObject img_tu = Instantiate(discription_Image);
                                // The sprite covers the whole downloaded texture and has a
                                // bottom-left pivot.
                                img_tu.GetComponent<Image>().sprite = Sprite.Create(myWWW.texture, new Rect(0, 0, myWWW.texture.width, myWWW.texture.height), new Vector2(0, 0));
                                img_tu.transform.parent = neirong.transform;
                                img_tu.transform.localScale = new Vector3(1, 1, 1);
                            }
                                                     

                        }

                    }
                }
                

            }
        }
        // BG and Alltest are hidden only after every download has finished; descriptback.back
        // undoes these and hides discript again.
        BG.SetActive(false);
        Alltest.SetActive(false);

    }
    #endregion

    /// <summary>
    /// These are the field positions in rows from the list query.
    /// </summary>
    enum cols
    {
        title,
        created_at,
        id
    };
    /// <summary>
    /// These are the field positions in rows from the detail query; description must stay last for
    /// the limit-4 split to keep it whole.
    /// </summary>
    enum colls
    {
        title,
        created_at,
        author,
        description,
    };
}
