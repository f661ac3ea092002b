/*
 * Loads the player's team. It lists the other members of the player's group as Item copies, shows
 * the group name, and loads the team picture. BingData starts a coroutine that queries through
 * MysqlData.MySqlExecuteQuery, reads MysqlData.SelectTable and then starts GetWebImage.
 * GetWebImage downloads the picture, passes its JPG bytes and crop data to GbValue.SaveData, and
 * sets the photo sprite. The static GroupName holds the last loaded group name.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using LitJson;

public class TuanDuiChengYuanShuJi : MonoBehaviour
{
    public GameObject Item;
    public Text TeamName;
    public static string GroupName;
    public Image photo;

    /// <summary>
    /// The order must match _cols and the SELECT list: name1 holds the group name and is read from
    /// index 2 of each row.
    /// </summary>
    enum cols
    {
        id,
        name,
        name1,
        photo
    }
    void Start()
    {

    }
    public void BingData()
    {
        StartCoroutine(StartBingData());
    }


    IEnumerator StartBingData()
    {
        string customerId = PlayerPrefs.GetString("id").Replace("\\", "\\\\").Replace("'", "''");
        // The self join pairs the player's customer row with every other customer in the same
        // group that has a different name. The left joins still return one row when there are no
        // others, so the group name and photo come back even then.
        string sql = string.Format("SELECT cs1.id,cs1.`name`,gr.`name`,cs1.photo FROM customer as cs left join customer as cs1 on cs.group_id=cs1.group_id and cs.`name`!=cs1.`name` left join `group` as gr on cs.group_id=gr.id where cs.id='" + customerId + "'");
        string _cols = string.Format("{0}~{1}~{2}~{3}", cols.id.ToString(), cols.name.ToString(), cols.name1.ToString(), cols.photo.ToString());
        yield return StartCoroutine(MysqlData.MySqlExecuteQuery(GbValue.WSIP, _cols, sql));
        ArrayList ChengYuan = MysqlData.SelectTable;
        if (transform.childCount != 0)
        {
            for (int i = 0; i < transform.childCount; i++)
            {
                DestroyObject(transform.GetChild(i).gameObject);
            }
        }
        // Rows are added only until the first one with an empty member id, so the lone group row
        // never becomes a list entry.
        for (int i = 0; i < ChengYuan.Count && ChengYuan[i].ToString().Split('|')[(int)cols.id] != string.Empty; i++)//没有其他成员时只有团队一行
        {
            GameObject chengYuan = Instantiate(Item);
            string Name = ChengYuan[i].ToString().Split('|')[(int)cols.name];
            chengYuan.transform.parent = this.transform;
            chengYuan.transform.localScale = new Vector3(1, 1, 1);
            chengYuan.transform.Find("LeXingTeam_ChengYuan_Name").GetComponent<Text>().text = Name;
            // The label object is renamed to carry the member id, for example ChengYuan_42.
            chengYuan.transform.Find("LeXingTeam_ChengYuan_Name").name = "ChengYuan_" + ChengYuan[i].ToString().Split('|')[(int)cols.id];
        }
        // The group name and photo are read from row 0, so the query must return at least one row.
        // Every row carries the same group.
        GroupName = ChengYuan[0].ToString().Split('|')[(int)cols.name1];
        TeamName.text = GroupName;
        // An empty photo field falls back to 0.jpg.
        string jpgstring = ChengYuan[0].ToString().Split('|')[(int)cols.photo] == string.Empty ? "0.jpg" : ChengYuan[0].ToString().Split('|')[(int)cols.photo];
        // The coroutine is started by name and given the full address, so GetWebImage receives a
        // complete URL rather than a file name.
        StartCoroutine("GetWebImage", GbValue.DownLoadingImage + jpgstring);
        StopCoroutine(StartBingData());
    }

    IEnumerator GetWebImage(string jpgString)
    {

        // 0.png is downloaded first and kept as the picture to use if the team picture fails.
        WWW nullWWW = new WWW(GbValue.DownLoadingImage + "0.png");
        yield return nullWWW;
        Texture2D nullpic = nullWWW.texture;
        // An empty sprite clears the previous photo while the team picture downloads.
        photo.sprite = Sprite.Create(new Texture2D(0, 0), new Rect(0, 0, 0, 0), new Vector2(0, 0));

        PlayerPrefs.SetString("TeamImage", jpgString);
        WWW myWWW = new WWW(jpgString);
        yield return myWWW;
        Texture2D jpg;
        if (myWWW.error == null)
        {
            jpg = myWWW.texture;
        }
        else
        {
            jpg = nullpic;
        }
        // The stored bytes are always JPG-encoded, whatever format was downloaded.
        byte[] ImageByte = jpg.EncodeToJPG();
        GbValue.SaveData<byte[]>("TeamImageByte", ImageByte);

        float size = 0;
        float hOffset = 0;
        float vOffset = 0;
        // The crop is a square whose side is the shorter edge, anchored at the bottom-left because
        // both offsets stay 0. A 640x480 image gives a 480x480 rect and ImageOther "480_0_0".
        if (jpg.width > jpg.height)
        {
            size = jpg.height;
        }
        else
        {
            size = jpg.width;
        }

        string ImageOther = size.ToString() + "_" + hOffset.ToString() + "_" + vOffset.ToString();
        GbValue.SaveData<string>("TeamImageOther", ImageOther);
        photo.sprite = Sprite.Create(jpg, new Rect(hOffset, vOffset, size, size), new Vector2(0, 0));
    }
}
