/*
 * Redraws one chart line: Glline destroys the children of "line", builds a VectorLine from obj
 * (name, points, material, width, in that order) and parents it under "line".
 */
using UnityEngine;

public class GLmain : MonoBehaviour {

    void Start()
    {
    }

    public void Glline(object[] obj)
    {
        for (int i = 0; i < GameObject.Find("line").transform.childCount; i++)
        {
            Destroy(GameObject.Find("line").transform.GetChild(i).gameObject);
        }
        VectorLine vectorLine = new VectorLine((string)obj[0], (Vector3[])obj[1], (Material)obj[2], (float)obj[3]);
            VectorManager.ObjectSetup(GameObject.Find("PaoBuShuJu"), vectorLine, Visibility.Always, Brightness.None);//把线层加点

        vectorLine.vectorObject.transform.parent = GameObject.Find("line").transform;//把线 封装在chart层

        VectorLine.UpdateCameraInfo();//立刻物体，线层 放置好位置
    }
}
