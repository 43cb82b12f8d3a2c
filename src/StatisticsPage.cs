/*
 * Shows eight lifetime statistics from PlayerPrefs as labels on a background panel, with a button
 * that zeroes them. strings and label are parallel lists: SetupStrings fills strings in a fixed
 * order, and SetupLabel makes one label per entry. ResetLabel rebuilds strings and rewrites each
 * label's text by index, so the count and order of the strings must stay the same between calls.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class StatisticsPage : AB2Page
{
    private FSprite background;
    /// <summary>
    /// label[i] shows strings[i].
    /// </summary>
    private List<FLabel> label = new List<FLabel>();
    private List<string> strings = new List<string>();
    private FButton reset;

    private Vector2 anchorPoint;

    public StatisticsPage()
    {
        NativeWrapper.HideAd();
    }

    public override void Start()
    {
        // An anchor x of 0 left-aligns each label at its position, and a y of 0.5 centres it
        // vertically.
        anchorPoint = new Vector2(0, 0.5f);
        
        BackButton backButton = new BackButton();
        AddChild(backButton);

        background = new FSprite("BackgroundPanel");
        AddChild(background);

        // Strings must exist before the labels, since SetupLabel sizes its rows from
        // strings.Count.
        SetupStrings();
        SetupLabel();
        
        reset = new FButton("MenuButton", "MenuButtonDown");
        reset.AddLabel(FutileMain.instance.fontGeneral, 
                       FutileMain.instance.Localisation.GetString("MenuResetStatistics"), 
                       Color.green);
        // Places the button one button height below the bottom edge of the panel.
        reset.SetPosition(0, background.GetPosition().y - background.height * 0.5f - reset.sprite.height);
        //one line shrink for spanish and japanese
        if (FutileMain.instance.Localisation.SystemLanguage().Equals("es"))
        {
            reset.label.scale = 0.85f;
        }
        else if (FutileMain.instance.Localisation.SystemLanguage().Equals("ja"))
        {
            reset.label.scale = 0.9f;
        }
        AddChild(reset);
        reset.SignalRelease += HandleResetButtonRelease;
        reset.SignalRelease += FutileMain.instance.Audio.HandleMenuButtonAudioRelease;
    }

    private void HandleResetButtonRelease(FButton button)
    {
        // These keys must match those read in SetupStrings. "Number of Gutters" is zeroed too,
        // although it is not shown.
        PlayerPrefs.SetInt("Best Score", 0);
        PlayerPrefs.SetInt("Average Score", 0);
        PlayerPrefs.SetInt("Most Strikes", 0);
        PlayerPrefs.SetInt("Most Spares", 0);
        PlayerPrefs.SetInt("Number of Gutters", 0);
        PlayerPrefs.SetInt("Most Gutters", 0);
        PlayerPrefs.SetInt("Most Strikes In Row", 0);
        PlayerPrefs.SetInt("Most Spares In Row", 0);
        PlayerPrefs.SetInt("Frames Bowled", 0);

        ResetLabel();
    }

    private void SetupStrings()
    {
        strings.Add(FutileMain.instance.Localisation.GetString("LabelBestScore") +
                    ": " + PlayerPrefs.GetInt("Best Score"));
        strings.Add(FutileMain.instance.Localisation.GetString("LabelCareerAverage") + 
                    ": " + PlayerPrefs.GetInt("Average Score"));
        strings.Add(FutileMain.instance.Localisation.GetString("LabelMostStrikes") + 
                    ": " + PlayerPrefs.GetInt("Most Strikes"));
        strings.Add(FutileMain.instance.Localisation.GetString("LabelMostSpares") + 
                    ": " + PlayerPrefs.GetInt("Most Spares"));
        strings.Add(FutileMain.instance.Localisation.GetString("LabelMostGutters") + 
                    ": " + PlayerPrefs.GetInt("Most Gutters"));
        strings.Add(FutileMain.instance.Localisation.GetString("LabelConsecutiveStrikes") + 
                    ": " + PlayerPrefs.GetInt("Most Strikes In Row"));
        strings.Add(FutileMain.instance.Localisation.GetString("LabelConsecutiveSpares") + 
                    ": " + PlayerPrefs.GetInt("Most Spares In Row"));
        strings.Add(FutileMain.instance.Localisation.GetString("LabelTotalFramesPlayed") + 
                    ": " + PlayerPrefs.GetInt("Frames Bowled"));
    }

    private void SetupLabel()
    {
        float distanceDown = 0;
        float extraPadding = 3f;
        // Divides the panel into the entry count plus three padding rows. For example, a height of
        // 440 with 8 strings gives 440 / 11 = 40 per row.
        float heightPerString = background.height / (strings.Count + extraPadding);

        for(int counter = 0; counter < strings.Count; counter++)
        {
            label.Add(new FLabel(FutileMain.instance.fontGeneral, strings[counter]));
            label[counter].color = Color.blue;
            label[counter].SetAnchor(anchorPoint);
            label[counter].scale = 0.8f;
            // Labels start 40% of the panel width left of the centre and 40% of its height above
            // the panel's y, then go downwards.
            label[counter].SetPosition(-(background.width * 0.4f), 
                                   background.GetPosition().y + background.height * 0.4f + distanceDown);
            AddChild(label.Last<FLabel>());

            // An extra half row follows entries 1, 4 and 6. This splits the list into the score
            // averages (0–1), single-game bests (2–4), streaks (5–6) and frames (7).
            if (counter == 1 || counter == 4 || counter == 6)
            {
                distanceDown -= heightPerString * 1.5f;
            }
            else
            {
                distanceDown -= heightPerString;
            }
        }
    }

    private void ResetStrings()
    {
        strings.Clear();

        // Also zeroes "Number Of Games Played", which this page doesn't display.
        PlayerPrefs.SetInt("Number Of Games Played", 0);
        SetupStrings();
    }

    private void ResetLabel()
    {
        ResetStrings();

        // Reuses the existing labels and relies on strings.Count still matching label.Count.
        for (int counter = 0; counter < strings.Count; counter++)
        {
            label[counter].text = strings[counter];
        }
    }
}
