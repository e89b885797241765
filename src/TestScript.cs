using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TestScript : MonoBehaviour
{
    public List<GameObject> TestList=new List<GameObject>();
    
    private void Start()
    {
        // Reads TEST.txt through a jar:file path inside the packaged app and logs its first line.
        string[] _txt = System.IO.File.ReadAllLines("jar:file://" + Application.dataPath + "!/" + "assets/StreamingAssets/TEST.txt");
        Debug.Log(_txt[0]);
    }

}
