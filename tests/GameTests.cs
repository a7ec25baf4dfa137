/*
 * Drives the game through Program.Step one typed command at a time and checks what it produces:
 * the GUI.drawn list, components fetched from named active objects, and the scripts' static
 * fields. Begin clears the world and sets the statics back before each run. Commands then move the
 * player through the menu form, the scenes, the clock and the score screen. Parallel runs are
 * turned off because every test shares GameObject.live, GUI.drawn and the scripts' statics.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// What a player does in the game, played through the start (example/) with typed commands;
/// the scripts' statics are set back first, since they outlive a run.
/// </summary>
public class GameTests
{
    /// <summary>
    /// Screen points for the menu's buttons; a click goes to the first control whose rect holds it.
    /// </summary>
    private const string Start = "click 900 650", Exit = "click 900 720", Next = "click 530 530", Back = "click 390 530";
    private const string Easy = "click 450 320", Hard = "click 450 420";

    private static void Begin(int scene, bool hard = false)
    {
        // GameObject.live is static and outlives a test, so the active objects are destroyed
        // before the scene is built again.
        foreach (GameObject o in Object.FindObjectsOfType<GameObject>())
        {
            Object.Destroy(o);
        }
        Menu._easyLvl = !hard;
        Menu._hardLvl = hard;
        Menu.genHours = 3;
        Menu.genMinutes = 0;
        Menu.genSeconds = 0;
        TimerCheck.paused = false;
        Scene3Logic.sceneToLoad = 0;
        ScoreInfo.wrongAnswers.Clear();
        // Start comes last, so the scene's scripts see the statics already set back.
        Program.Start(scene);
    }

    private static void Play(params string[] commands)
    {
        // Commands run in the given order, one Step each.
        Array.ForEach(commands, Program.Step);
    }

    /// <summary>
    /// From the menu's first window through the filled form to the difficulty window.
    /// </summary>
    private static void FillForm()
    {
        // Each field click also carries the text to type into that field; Next then leaves the
        // filled form.
        Play(Start, "click 530 270 Иван", "click 530 330 Школа 5", "click 530 390 7Б", "click 530 450 13", Next);
    }

    private static T Get<T>(string name)
    {
        return GameObject.Find(name).GetComponent<T>();
    }

    private static string Text(string name)
    {
        return Get<Text>(name).text;
    }

    private static bool Drawn(string start)
    {
        // A prefix match, because each drawn entry ends with " at " and its rect.
        return GUI.drawn.Any(d => d.StartsWith(start));
    }

    [Fact]
    public void StartOpensTheFormAndExitEndsTheProgram()
    {
        Begin(0);
        Play(Start);
        Assert.True(Drawn("Box \"Введите ваши данные\""));
        // Main reads its commands from standard input; Exit is given first, and the test expects
        // both a quit request and a drawn Start button.
        Console.SetIn(new StringReader(Exit + "\n" + Start + "\n"));
        Program.Main();
        Assert.True(Application.quitRequested);
        Assert.True(Drawn("Button \"Старт\""));
        // quitRequested is static and would leak into later tests.
        Application.quitRequested = false;
    }

    [Fact]
    public void FormGoesOnOnlyWithAllFourFieldsFilledAndPassesThemOn()
    {
        Begin(0);
        Play(Start, "click 530 270 Иван", "click 530 330 Школа номер 5", "click 530 390 7Б", Next);
        // The three filled fields each draw a checkmark and the empty age field draws a cross at
        // 652,444, so the form stays open.
        Assert.Equal(3, GUI.drawn.Count(d => d.StartsWith("DrawTexture \"checkmark\"")));
        Assert.True(Drawn("DrawTexture \"cross\" at 652,444"));
        Assert.True(Drawn("Box \"Введите ваши данные\""));
        Play("click 530 450 123", Next);
        Assert.True(Drawn("Box \"Выберете уровень сложности\""));
        // The expected values show a length limit per field: "Школа номер 5" is cut to its first
        // 10 characters and "123" to "12".
        Assert.Equal(new[] { "Иван", "Школа номе", "7Б", "12" }, new[] { Menu.resultName, Menu.resultSchool, Menu.resultClass, Menu.resultAge });
        Play(Back, Back);
        Assert.True(Drawn("Button \"Старт\""));
    }

    [Fact]
    public void DifficultyTogglesActAsRadioButtonsAndNextLoadsScene1()
    {
        Begin(0);
        FillForm();
        Play(Hard);
        Assert.True(Menu._hardLvl && !Menu._easyLvl);
        // Clicking Easy a second time leaves it on, so the pair does not simply flip.
        Play(Easy, Easy);
        Assert.True(Menu._easyLvl && !Menu._hardLvl);
        Play(Back);
        Assert.True(Drawn("Box \"Введите ваши данные\""));
        // The first Next leaves the form again and the second one loads scene 1.
        Play(Next, Next);
        Assert.Equal(1, Program.scene);
    }

    [Fact]
    public void MenuButtonLoadsTheMenuWhoseStartResetsTheLastRun()
    {
        Begin(1);
        Play("wait 30", "click Wrong", "press MenuButton");
        Assert.Equal(0, Program.scene);
        Assert.Null(GameObject.Find("Аудио Фон"));
        Assert.Empty(ScoreInfo.wrongAnswers);
        Assert.Equal("3:00:00", Menu.stime);
        // Going back to the menu restores the full three hours, the "3:00:00" text and an empty
        // wrong-answer list.
        Assert.Equal((3, 0, 0), (Menu.genHours, Menu.genMinutes, Menu.genSeconds));
    }

    [Theory]
    [InlineData("1.4", "02:54:59")]
    [InlineData("0.4", "02:55:00")]
    [InlineData("6900.4", "01:00:00")]
    public void ClockShowsTheTimeLeftWithTheSixtySecondCarry(string seconds, string shown)
    {
        // The expected texts show that scene 2 starts at 02:55:00 and counts whole seconds: 0.4 s
        // still shows 02:55:00, 1.4 s shows 02:54:59, and 10500 − 6900 = 3600 s shows 01:00:00.
        Begin(2);
        Play("wait " + seconds);
        Assert.Equal(shown, Menu.stime);
        Assert.Equal(shown, Text("Clock"));
    }

    [Fact]
    public void ClockCarriesItsTimeOnStopsWhenPausedAndLoadsTheScoreWhenOut()
    {
        Begin(2);
        Play("wait 100", "click Right", "wait 100", "press ContinueButton");
        Assert.Equal(3, Program.scene);
        Assert.Equal("02:38:20", Menu.stime);
        // startPaused stops the clock for one wait, and clearing it lets the clock run again.
        Get<TimerCheck>("Timer").startPaused = true;
        Play("wait 100");
        Assert.Equal("02:38:20", Menu.stime);
        Get<TimerCheck>("Timer").startPaused = false;
        // 9501 s is one second more than the 9500 s that 02:38:20 holds, so time runs out and
        // scene 10 loads.
        Play("wait 9501");
        Assert.Equal(10, Program.scene);
    }

    [Theory]
    [InlineData(false, "Wrong", 5)]
    [InlineData(true, "Wrong", 15)]
    [InlineData(false, "Right", 10)]
    [InlineData(true, "Right", 15)]
    public void ChoiceCostsItsMinutesAndShowsTheOverlay(bool hard, string choice, int minutes)
    {
        Begin(1, hard);
        Play("click " + choice);
        // 10800 is three hours in seconds; a wrong choice on easy costs 5 × 60 s, which leaves
        // 10500.
        Assert.Equal(10800 - minutes * 60, TimerCheck.totalTime);
        Assert.EndsWith($" {minutes} мин.", Text("ErrorText"));
        Assert.True(Get<AudioSource>(choice).isPlaying);
        Assert.Equal(choice == "Wrong", GameObject.Find("ErrorButton") != null);
        Assert.Equal(choice == "Right", GameObject.Find("ContinueButton") != null);
        Assert.Equal("03:00:00", Text("Clock"));
    }

    [Fact]
    public void WrongChoiceIsRecordedAndClickedOnceUnlessItsScoreTextIsEmpty()
    {
        Begin(1);
        // After the overlay closes, a second click on Wrong must neither record the answer again
        // nor cost more time.
        Play("hover Wrong", "click Wrong", "press ErrorButton", "click Wrong");
        Assert.False(Get<OnHovered>("Wrong").onHovered);
        Assert.Equal(new[] { "Сцена 1: неверный выбор" }, ScoreInfo.wrongAnswers);
        Assert.Equal(10800 - 5 * 60, TimerCheck.totalTime);
        Begin(2);
        // With an empty score text the choice is not recorded at all.
        Get<ClickObject>("Wrong").wrongTextScore = "";
        Play("click Wrong");
        Assert.Empty(ScoreInfo.wrongAnswers);
    }

    [Fact]
    public void HoverShowsTheHoverSpriteAndInfoAndLeavingRestoresThem()
    {
        Begin(1);
        Play("hover Right");
        Assert.Equal(("Right-1", "Right: 10 мин."), (Get<SpriteRenderer>("Right").sprite.name, Text("Info")));
        Play("leave Right");
        Assert.Equal(("Right-0", ""), (Get<SpriteRenderer>("Right").sprite.name, Text("Info")));
    }

    [Fact]
    public void ErrorButtonHidesTheOverlayAndResumesTheClock()
    {
        Begin(1);
        Play("click Wrong", "press ErrorButton", "wait 1");
        Assert.All(new[] { "ErrorButton", "ErrorImage", "ErrorText", "BlurImage" }, name => Assert.Null(GameObject.Find(name)));
        Assert.Equal("02:54:59", Menu.stime);
    }

    [Theory]
    [InlineData(0, 4)]
    [InlineData(2, 3)]
    public void ContinueLoadsSceneIdOrNothingBySceneToLoad(int sceneToLoad, int loaded)
    {
        // sceneToLoad 0 gives scene 4 and 2 gives scene 3; in both cases the clock must not stay
        // paused.
        Begin(3);
        Scene3Logic.sceneToLoad = sceneToLoad;
        Play("click Right", "press ContinueButton");
        Assert.Equal(loaded, Program.scene);
        Assert.False(TimerCheck.paused);
    }

    [Fact]
    public void ContinueAfterTheScene3LogicObjectWasClickedLoadsSceneId2()
    {
        Begin(3);
        Play("click Scene3Logic", "click Right", "press ContinueButton");
        Assert.Equal(10, Program.scene);
    }

    [Fact]
    public void TimeOutAtTheOverlayEndsTheRunAndStartButtonBeginsANewOneWithARunningClock()
    {
        Begin(1);
        // 10790 s plus the 300 s for the wrong choice passes the three hours, so closing the
        // overlay ends the run.
        Play("wait 10790", "click Wrong", "press ErrorButton");
        Assert.Equal(10, Program.scene);
        Play("press StartButton");
        Assert.Equal(0, Program.scene);
        FillForm();
        Play(Next, "wait 1");
        Assert.Equal("02:59:59", Menu.stime);
    }

    [Fact]
    public void ScoreScreenShowsThePlayerTheTimeLeftAndTheWrongAnswersOrPraise()
    {
        Begin(0);
        FillForm();
        // The last wait of 20000 s is longer than any time left, so the score scene opens with the
        // two wrong answers.
        Play(Next, "click Wrong", "press ErrorButton", "click Right", "press ContinueButton", "click Wrong", "press ErrorButton", "wait 20000");
        Assert.Equal(new[] { "Имя - Иван", "Школа - Школа 5", "Возраст - 13", "Класс - 7Б" }, new[] { Text("Name"), Text("School"), Text("Age"), Text("Class") });
        // The entries are joined with \r\n and numbered from 1.
        Assert.Equal("\r\n1. Сцена 1: неверный выбор\r\n2. Сцена 2: неверный выбор", Text("WrongAnswers"));
        // Begin does not set stime back, so a value put here reaches the score scene built by
        // Begin(10).
        Menu.stime = "01:02:03";
        Begin(10);
        Assert.Equal("Оставшееся время - 01:02:03", Text("TimeLeft"));
        Assert.Equal("Вы не допустили ни одной ошибки!\r\nПоздравляем! Вы справились на отлично!", Text("WrongAnswers"));
    }

    [Fact]
    public void SpeakerShowsTheSpeechLineAtItsIndex()
    {
        Begin(1);
        Assert.Equal("Сцена 1. Что вы выберете?", Text("Speaker"));
        Get<TextController>("Speaker").index = 1;
        // A zero-second wait runs a frame without using time, so the new index takes effect.
        Play("wait 0");
        Assert.Equal("Время идёт!", Text("Speaker"));
    }

    [Fact]
    public void SpeakerPlaysItsAnimation()
    {
        Begin(1);
        Assert.Equal("New Animation2", Get<Animator>("Speaker").playedState);
    }

    [Fact]
    public void MusicIsKeptAcrossSceneLoadsAndStopMusicStopsIt()
    {
        Begin(1);
        Assert.True(Get<AudioSource>("Аудио Фон").isPlaying);
        Play("click Right", "press ContinueButton");
        Assert.Equal(2, Program.scene);
        // The music object survives the scene load because it is kept when the next scene loads.
        Assert.True(Get<AudioSource>("Аудио Фон").isPlaying);
        Begin(1);
        Play("press StopMusic");
        Assert.False(Get<AudioSource>("Аудио Фон").isPlaying);
    }
}
