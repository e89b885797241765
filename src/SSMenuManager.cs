using System.Collections;
using UnityEngine;

/// <summary>
/// Opens one menu sheet at a time.
/// </summary>
public class SSMenuManager : MonoBehaviour
{
    public SSMenuSheet CurrentSheet;

    private bool _inTransition;

    /// <summary>
    /// Hides the open sheet, unless keepCurrent, and shows sheet once transitionTime has passed. Returns false,
    /// doing nothing, while a transition is under way or when sheet is already open.
    /// </summary>
    public bool ActivateSheet(SSMenuSheet sheet, bool keepCurrent, float transitionTime)
    {
        if (_inTransition || sheet == CurrentSheet)
        {
            return false;
        }
        StartCoroutine(Transition(sheet, keepCurrent, transitionTime));
        return true;
    }

    IEnumerator Transition(SSMenuSheet sheet, bool keepCurrent, float transitionTime)
    {
        _inTransition = true;
        if (CurrentSheet != null && !keepCurrent)
        {
            CurrentSheet.gameObject.SetActive(false);
        }
        yield return new WaitForSeconds(transitionTime);
        CurrentSheet = sheet;
        sheet.gameObject.SetActive(true);
        _inTransition = false;
    }
}
