/*
 * Wires the about panel's buttons once in Start. Open and close show or hide the company panel
 * together with the shared UtilityBlock, which also pauses or resumes game time, and the privacy
 * and agreement buttons swap the company panel for their own.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class AboutPanel:MonoBehaviour
{
    public string companyName;
    public GameObject panel;//公司信息
    public GameObject privacyPanel;
    public GameObject userAgreementPanel;

    Button openBtn;
    public Button closeButton;
    public Button privacyBtn;
    public Button userAgreementBtn;
    

    void Start()
    {
        closeButton.onClick.AddListener(() =>
        {
            panel.SetActive(false);
            UtilityBlock.instance.Hide();
        });
        // The open button is found by path, so moving or renaming GameObject/AboutButton makes
        // Find return null and Start fail.
        openBtn = transform.Find("GameObject/AboutButton").GetComponent<Button>();
        openBtn.onClick.AddListener(() =>
        {
            panel.SetActive(true);
            UtilityBlock.instance.Show();
        });
        privacyBtn.onClick.AddListener(() =>
        {
            privacyPanel.SetActive(true);
            panel.SetActive(false);
        });
        userAgreementBtn.onClick.AddListener(() =>
        {
            userAgreementPanel.SetActive(true);
            panel.SetActive(false);
        });
    }
}
