using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TestScript : MonoBehaviour
{
    public List<GameObject> TestList=new List<GameObject>();
    
    private IEnumerator Start()
    {
        // Reads TEST.txt through a jar:file URL inside the packaged app and logs its first line; the File API
        // cannot open such a URL, WWW can.
        WWW w = new WWW("jar:file://" + Application.dataPath + "!/" + "assets/StreamingAssets/TEST.txt");
        yield return w;
        string[] _txt = w.text.Split('\n');
        w.Dispose();
        Debug.Log(_txt[0]);
    }

}
