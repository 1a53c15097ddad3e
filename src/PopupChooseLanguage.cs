/*
 * Plays a praise voice line on each press of the language button, never the same line twice in a
 * row.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class PopupChooseLanguage : PopupScreenWindow
{
    private string cachedVoiceLine = null;
    [SerializeField]
    private tk2dUIItem buttonLanguage;
    [SerializeField]
    private List<string> goodChoiceVoice = new List<string> {"v_d_goodChoice1", "v_d_wellDone4", "v_d_goodChoice2" };

    private void OnEnable()
    {
        buttonLanguage.OnClick += SelectSomeLanguage;
    }

    private void OnDisable()
    {
        buttonLanguage.OnClick -= SelectSomeLanguage;
    }

    private void SelectSomeLanguage()
    {
        // For example, after v_d_goodChoice1 the list holds the other two lines, and
        // Random.Range(0, 2) picks index 0 or 1; on the first press, all three lines are eligible.
        var listWithCorrectClips = goodChoiceVoice.Where(a => a != cachedVoiceLine).ToList(); 
        cachedVoiceLine = listWithCorrectClips[Random.Range(0, listWithCorrectClips.Count)];
        SoundManager.PlaySound(cachedVoiceLine);
    }
}
