/*
 * Drives the example scene through Scene's own methods as a player would: each test rebuilds the
 * scene, clicks buttons by name through Scene.Type, advances game time with Scene.Wait, then
 * checks panel activity, labels, sprites, audio flags and captured console text. Engine's
 * behaviour list, the PlayerPrefs file and Console output are shared static state, which is why
 * parallel runs are switched off and Restart unloads the engine before each build.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Plays the scene that the example builds, with frames and clicks as its loop gives them.
public class GameTests
{
    Scene s;
    /// <summary>
    /// Console output is captured here because Debug.Log and Application.OpenURL print to it; tests
    /// search it for the ad message and the opened addresses.
    /// </summary>
    StringWriter log = new StringWriter();

    public GameTests()
    {
        Console.SetOut(log);
        // PlayerPrefs persists in a file across tests, so the sound flag is put back to 1 before
        // each build; StartShowsMainMenuWithSavedSound shows that 0 starts the game muted.
        PlayerPrefs.SetInt("sound", 1);
        Restart();
    }

    void Restart()
    {
        // Without the unload, behaviours from the previous scene would still get Start and Update
        // in Engine.Frame, and their OnDisable calls, such as GameManager's removal from
        // UIManager's static events, would never run, so old objects would keep answering the new
        // scene's clicks.
        Engine.Unload();
        s = Scene.Build();
        // One frame lets every enabled behaviour run Start before the test begins.
        s.Wait(Scene.FrameTime);
    }

    void Click(params string[] names)
    {
        foreach (string name in names)
        {
            // Type returns null only when a click went through; a message about a missing, hidden
            // or non-interactable button fails the test.
            Assert.Null(s.Type(name));
        }
    }

    /// <summary>
    /// Gives the letter of the first answer whose isCorrect equals the argument; if C is right,
    /// Letter(false) is "A" and Letter(true) is "C".
    /// </summary>
    string Letter(bool correct) => "ABCD"[s.qp.currentQuestion.ans.FindIndex(a => a.isCorrect == correct)].ToString();

    void Answer(bool correct)
    {
        Click(Letter(correct), "Yes");
        // Runs 3.5 s of frames after Yes, so anything scheduled by Invoke or a coroutine within
        // that span has run before the caller checks the panels.
        s.Wait(3.5);
    }

    /// <summary>
    /// Index 3 is the "background" entry of the clip list that Build wires up.
    /// </summary>
    AudioSource Background => s.sm.audioSource[3];

    [Fact]
    public void StartShowsMainMenuWithSavedSound()
    {
        PlayerPrefs.SetInt("sound", 0);
        Restart();
        Assert.True(s.ui.panel_MainMenu.activeSelf);
        Assert.False(s.ui.panel_GamePlay.activeSelf);
        Assert.Equal("bg_main", Background.clip.name);
        Assert.True(Background.isPlaying && Background.mute);
        Assert.Equal("soundOff", s.ui.soundButton[0].sprite.name);
    }

    [Fact]
    public void PlayAndBack()
    {
        Click("Play");
        Assert.True(s.ui.panel_LanguageSelect.activeSelf);
        Assert.False(s.ui.panel_MainMenu.activeSelf);
        Click("Back");
        Assert.True(s.ui.panel_MainMenu.activeSelf);
        Assert.False(s.ui.panel_LanguageSelect.activeSelf);
    }

    [Fact]
    public void EnglishRoundShowsFirstQuestion()
    {
        Click("Play", "English");
        s.Wait(Scene.FrameTime);
        // The question must be printable ASCII only and end with a question mark.
        Assert.Matches("^[ -~]+\\?$", s.qp.text_Que.text);
        Assert.All(s.qp.ansButton, b => Assert.NotEmpty(b.text_answer.text));
        Assert.Equal("₹1000", s.qp.text_amount.text);
        Assert.Equal("29", s.qp.tp.text_time.text);
        Assert.Equal("bg_gameplay", Background.clip.name);
    }

    [Fact]
    public void HindiRoundSpeaksHindi()
    {
        Click("Play", "Hindi");
        Assert.Matches("[\u0900-\u097F]", s.qp.text_Que.text);
        Answer(true);
        Assert.Equal("सही उत्तर", s.qp.text_correctAnswer.text);
    }

    [Fact]
    public void ConfirmNoResumesTimer()
    {
        Click("Play", "English");
        s.Wait(1.5);
        Click("A");
        s.Wait(2);
        // The display read 28 when A was clicked 1.5 s in and still reads 28 two seconds later, so
        // the countdown is held while the confirm panel is open.
        Assert.Equal("28", s.qp.tp.text_time.text);
        Click("No");
        s.Wait(2);
        // Two more seconds after No take it from 28 to 26, so the countdown picks up where it
        // stopped.
        Assert.Equal("26", s.qp.tp.text_time.text);
        Assert.False(s.qp.panel_Confirm.activeSelf);
    }

    [Fact]
    public void RightAnswerThenNextQuestion()
    {
        Click("Play", "English");
        string first = s.qp.text_Que.text;
        Answer(true);
        Assert.True(s.qp.panel_CorrectResult.activeSelf);
        Assert.Equal("Correct Answer.", s.qp.text_correctAnswer.text);
        Assert.Equal("₹1000", s.qp.text_amount_CorrectPanel.text);
        Click("Next");
        Assert.NotEqual(first, s.qp.text_Que.text);
        Assert.Equal("₹2000", s.qp.text_amount.text);
    }

    [Fact]
    public void WrongAnswerEndsGameWithAd()
    {
        Click("Play", "English");
        string correct = s.qp.currentQuestion.ans.First(a => a.isCorrect).text;
        Answer(false);
        Assert.True(s.qp.panel_GameOver.activeSelf);
        Assert.EndsWith("Correct Answer :- " + correct, s.qp.text_gameover.text);
        Assert.Equal("₹0", s.qp.text_gameoverWinAmount.text);
        Assert.Contains("Interstitial ad shown", log.ToString());
    }

    [Fact]
    public void FullRoundCompletesWithTopAmount()
    {
        Click("Play", "English");
        int answered = 0;
        // Next is clicked only while the correct-answer panel is up, because after the last answer
        // the game-over panel shows instead and ends the loop.
        while (!s.qp.panel_GameOver.activeSelf)
        {
            Answer(true);
            answered++;
            if (s.qp.panel_CorrectResult.activeSelf)
            {
                Click("Next");
            }
        }
        // Sixteen matches noOfQueInGame and the sixteen amounts set in Build.
        Assert.Equal(16, answered);
        Assert.Equal("Game Completed", s.qp.text_gameover.text);
        Assert.Equal("₹70000000", s.qp.text_gameoverWinAmount.text);
    }

    [Fact]
    public void TimeOverHidesTimerAndEnablesFAF()
    {
        Click("Play", "English");
        // Thirty seconds of game time is 900 frames, enough for the countdown to run out.
        s.Wait(30);
        Assert.False(s.qp.tp.panel_Time.activeSelf);
        Assert.True(s.qp.button_FAF.interactable);
    }

    [Fact]
    public void KeyBStopsTimer()
    {
        // The typed "key B" holds KeyCode.B down for exactly one frame, during which the game
        // reads it.
        Click("Play", "English", "key B");
        Assert.False(s.qp.tp.panel_Time.activeSelf);
        s.Wait(30);
        Assert.False(s.qp.button_FAF.interactable);
    }

    [Fact]
    public void FAFShowsLetterAndAdOnSecondUse()
    {
        Click("Play", "English");
        s.Wait(30);
        Click("FAF");
        Assert.Equal(Letter(true), s.qp.text_FAFAnswer.text);
        Assert.DoesNotContain("Interstitial ad shown", log.ToString());
        Answer(true);
        Click("Next");
        s.Wait(30);
        Click("FAF");
        Assert.Contains("Interstitial ad shown", log.ToString());
    }

    [Fact]
    public void OVVoteLedByCorrectOption()
    {
        Click("Play", "English", "OV");
        int[] shares = s.qp.ov.text_percent.Select(t => int.Parse(t.text.TrimEnd('%'))).ToArray();
        Assert.True(s.qp.ov.obj.activeSelf);
        Assert.Equal(100, shares.Sum());
        Assert.Equal("ABCD".IndexOf(Letter(true)), Array.IndexOf(shares, shares.Max()));
        Assert.Equal(1, shares.Count(share => share == shares.Max()));
    }

    [Fact]
    public void FFLeavesCorrectAndOneOther()
    {
        Click("Play", "English", "FF");
        var shown = s.qp.ansButton.Where(b => !string.IsNullOrEmpty(b.text_answer.text)).ToList();
        Assert.Equal(2, shown.Count);
        Assert.Contains(shown, b => b.index == "ABCD".IndexOf(Letter(true)));
    }

    [Fact]
    public void FFCanKeepD()
    {
        Click("Play", "English");
        bool keptD = false;
        // FF's choice is random, so with A fixed as correct the test redraws up to 100 times to
        // see D survive at least once; FF is made interactable again each time because a use turns
        // it off.
        for (int draw = 0; draw < 100 && !keptD; draw++)
        {
            s.qp.SetQuestion(new Questions { text = "?", ans = "ABCD".Select(c => new Answers { text = c.ToString(), isCorrect = c == 'A' }).ToList() });
            s.qp.button_FF.interactable = true;
            Click("FF");
            keptD = s.qp.ansButton[3].text_answer.text == "D";
        }
        Assert.True(keptD);
    }

    [Fact]
    public void CQShowsLetter()
    {
        Click("Play", "English", "CQ");
        Assert.Equal(Letter(true), s.qp.text_ExpertAnswer.text);
        Assert.False(s.qp.button_CQ.interactable);
    }

    [Fact]
    public void RuppeHighlightsCurrentRow()
    {
        Click("Play", "English");
        Answer(true);
        Click("Next", "Ruppe");
        Assert.True(s.qp.ap.gameObject.activeSelf);
        // After one correct answer and Next, only row index 1, the ₹2000 row, may be highlighted.
        Assert.Equal(new[] { 1 }, Enumerable.Range(0, 16).Where(i => s.qp.ap.colorObjects[i].activeSelf));
        Click("Close");
        Assert.False(s.qp.ap.gameObject.activeSelf);
    }

    [Fact]
    public void SoundToggleIsKeptOverRestart()
    {
        Click("Sound");
        Assert.All(s.sm.audioSource, a => Assert.True(a.mute));
        Assert.All(s.ui.soundButton, b => Assert.Equal("soundOff", b.sprite.name));
        // The toggle saved the muted state to PlayerPrefs, and the rebuilt scene reads it back.
        Restart();
        Assert.All(s.sm.audioSource, a => Assert.True(a.mute));
        Assert.Equal("soundOff", s.ui.soundButton[1].sprite.name);
        Click("Sound");
        Assert.All(s.sm.audioSource, a => Assert.False(a.mute));
    }

    [Fact]
    public void HomeReturnsToMenuAndNewRoundStartsAtOne()
    {
        Click("Play", "English", "OV", "FF", "CQ");
        Answer(false);
        Click("Home");
        Assert.True(s.ui.panel_MainMenu.activeSelf);
        Assert.False(s.ui.panel_GamePlay.activeSelf);
        Assert.Equal("bg_main", Background.clip.name);
        Click("Play", "English");
        Assert.Equal("₹1000", s.qp.text_amount.text);
        Assert.True(s.qp.panel_Question.activeSelf);
        Assert.True(s.qp.button_OV.interactable && s.qp.button_FF.interactable && s.qp.button_CQ.interactable);
    }

    [Fact]
    public void PrivacyAndRateOpenTheirURLs()
    {
        Click("Privacy", "Rate");
        Assert.Contains("Open URL: https://privacy-policy.example/pub", log.ToString());
        Assert.Contains("Open URL: market://details?id=com.example.quizgame", log.ToString());
    }

    [Fact]
    public void LogoTurns30DegreesASecond()
    {
        // Logo is the first object Build adds under MainMenu, so it is child 0.
        Transform logo = s.ui.panel_MainMenu.children[0].transform;
        float before = logo.eulerAngles.z;
        s.Wait(1);
        // Carried frame time can make one second come to 29 or 30 frames, so the turn may fall a
        // degree short of 30.
        Assert.InRange(logo.eulerAngles.z - before, 29, 31); // within a frame
    }

    [Theory]
    [InlineData(5, "₹0")]
    [InlineData(6, "₹10000")]
    [InlineData(16, "₹320000")]
    public void WrongAnswerFloors(int questionsShown, string kept)
    {
        Click("Play", "English");
        // Setting curQueNo by hand skips play; 6 shown keeps ₹10000, the fifth amount, and 16
        // shown keeps ₹320000, the tenth, while 5 shown keeps nothing.
        s.qp.curQueNo = questionsShown;
        Answer(false);
        Assert.Equal(kept, s.qp.text_gameoverWinAmount.text);
    }
}
