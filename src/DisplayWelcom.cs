/*
 * Shows the release text from ReleaseInf on the welcome screen, hides the health notice, then
 * loads the Levelloader scene after two seconds of scaled time.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class DisplayWelcom : MonoBehaviour
{
    public GameObject healthNoticePanel;
    public ReleaseInf releaseInf;
    public Text inf;


    IEnumerator Start()
    {
        inf.text = releaseInf.totalInf;
        healthNoticePanel.SetActive(false);
        yield return new WaitForSeconds(2);
        UnityEngine.SceneManagement.SceneManager.LoadScene("Levelloader");
    }
}
