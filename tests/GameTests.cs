/*
 * Drives the whole game under xUnit, one scene after another. Each test starts at the logo scene,
 * moves simulated time forward with Scenes.Run while it holds keys, and then checks the spawned
 * objects by name, position, rotation and component state. Timings add up across scenes: the intro
 * reaches the menu at 8.6 s, and StartBattle builds on that. The helpers read static state
 * (Engine.Objects and the manager singletons), which the constructor restarts before every test.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// One class, so that the tests run one at a time: the scene and the singletons are static.
public class GameTests
{
    /// <summary>
    /// Runs once, before any instance, so the scenes are registered before the first Engine.Start.
    /// </summary>
    static GameTests() => Scenes.Register();

    /// <summary>
    /// xUnit builds a new instance for each test, so every test begins at the logo scene.
    /// </summary>
    public GameTests() => Engine.Start("Scene/Logo");

    static GameObject[] Named(string name) => Engine.Objects.Where(go => go.name == name).ToArray();

    static GameObject One(string name) => Assert.Single(Named(name));

    /// <summary>
    /// Formats each match as name, position and z rotation, for example "line_1_t (1.0, 0.0, 0.0)
    /// 90". The tests compare these as ordered arrays, so they depend on the order of
    /// Engine.Objects.
    /// </summary>
    static string[] Shown(string prefix) => Engine.Objects.Where(go => go.name.StartsWith(prefix))
        .Select(go => $"{go.name} {go.transform.position} {go.transform.localEulerAngles.z}").ToArray();

    static PlayerCtrl Player(int index) => PlayerManager.getInstance.GetPlayer(index);

    // Taps the keys once a step, as many steps as asked.
    static void Step(int count, params KeyCode[] keys)
    {
        // Each step holds the keys for one frame and then runs 0.12 s with no keys, so repeated
        // steps arrive as separate taps.
        for (int i = 0; i < count; ++i)
        {
            Scenes.Run(Scenes.FrameTime, keys);
            Scenes.Run(0.12f);
        }
    }

    static void StartBattle()
    {
        // The menu appears at 8.6 s. Return is held for 0.1 s, and one more second lets the sparks
        // play and the battle load.
        Scenes.Run(8.6f);
        Scenes.Run(0.1f, KeyCode.Return);
        Scenes.Run(1.0f);
        Assert.Equal("Scene/BattleScene", Engine.SceneName);
    }

    [Fact]
    public void Intro_FadesInFiresTheLogoFadesOutAndLoadsTheMenu()
    {
        // At 1.5 s the mask is half faded in. By 3.1 s it is clear and the logo has fired, by 7.6
        // s it is half dark again, and by 8.6 s the menu has loaded.
        Scenes.Run(1.5f);
        Assert.InRange(One("mask").GetComponent<Image>().color.a, 0.45f, 0.55f);
        Scenes.Run(1.6f);
        Assert.Equal(0.0f, One("mask").GetComponent<Image>().color.a);
        Assert.True(One("logo").GetComponent<Animator>().GetBool("fire"));
        Scenes.Run(4.5f);
        Assert.InRange(One("mask").GetComponent<Image>().color.a, 0.4f, 0.6f);
        Scenes.Run(1.0f);
        Assert.Equal("Scene/Menu", Engine.SceneName);
    }

    [Fact]
    public void Menu_ArrowsTakeTurnsAndReturnShowsTheSparksThenStartsTheGame()
    {
        Scenes.Run(8.7f);
        // Only one arrow exists at a time, either one, and half a second later the other one
        // shows.
        bool first = Named("arrow_1").Length == 1;
        Assert.NotEqual(first, Named("arrow_2").Length == 1);
        Scenes.Run(0.5f);
        Assert.NotEqual(first, Named("arrow_1").Length == 1);

        Scenes.Run(0.1f, KeyCode.Return);
        Assert.True(One("sparks").GetComponent<Animator>().GetBool("spark"));
        Assert.Equal(2, Named("spark_1").Concat(Named("spark_2")).Count(go => go.GetComponent<Image>().enabled));
        Scenes.Run(1.0f);
        Assert.Equal("Scene/BattleScene", Engine.SceneName);
        // Less than a second of the 120 s match clock has gone.
        Assert.InRange(GameManager.getInstance.m_CurGameTime, 119.0f, 120.0f);
    }

    [Fact]
    public void BattleStart_BothPlayersAreBornOnTheirNodesAndTheMusicLoops()
    {
        StartBattle();
        Assert.Equal("(0.0, 0.0, 0.0)", Player(0).transform.position.ToString());
        Assert.Equal("(12.0, 8.0, 0.0)", Player(1).transform.position.ToString());
        Assert.Equal(new[] { "born_1 (0.0, 0.0, 0.0) 0", "born_2 (12.0, 8.0, 0.0) 0" }, Shown("born_"));
        AudioSource music = One("SoundManager").GetComponent<AudioSource>();
        Assert.True(music.isPlaying && music.loop);
        Assert.Equal("BGM", music.clip.name);
    }

    [Fact]
    public void Drawing_EachCellPassedGetsAPieceTurnedToJoinItsTwoSides()
    {
        StartBattle();
        // The path runs (1,0),(1,1),(2,1),(2,0),(3,0),(4,0),(4,1),(4,2). Corners get line_1_t
        // pieces turned by the sides they join, and straights get line_1_l at 0 (horizontal) or 90
        // (vertical). (4,0) ends the first trail and gets no piece, and head (4,2) has none yet.
        // Player 2's two left steps leave one piece at (11,8).
        foreach (KeyCode key in new[] { KeyCode.D, KeyCode.W, KeyCode.D, KeyCode.S, KeyCode.D, KeyCode.D, KeyCode.W, KeyCode.W }) Step(1, key);
        Step(2, KeyCode.LeftArrow);
        Assert.Equal(new[]
        {
            "line_1_t (1.0, 0.0, 0.0) 90", "line_1_t (1.0, 1.0, 0.0) 270", "line_1_t (2.0, 1.0, 0.0) 180",
            "line_1_t (2.0, 0.0, 0.0) 0", "line_1_l (3.0, 0.0, 0.0) 0", "line_1_l (4.0, 1.0, 0.0) 90", "line_2_l (11.0, 8.0, 0.0) 0",
        }, Shown("line_"));

        // The unfinished trail pulses; the finished one shines fully.
        SpriteRenderer unfinished = Named("line_1_l")[1].GetComponent<SpriteRenderer>();
        // Index 1 is the piece at (4,1), which belongs to the trail still being drawn.
        float glow = unfinished.color.a;
        Scenes.Run(0.1f);
        Assert.NotEqual(glow, unfinished.color.a);
        Assert.Equal(1.0f, Named("line_1_l")[0].GetComponent<SpriteRenderer>().color.a);
    }

    [Fact]
    public void Moving_StopsAtTheEdgeAndNeverStepsStraightBackWhileDrawing()
    {
        StartBattle();
        // S at (0,0) is blocked by the edge, two D steps reach (2,0), and A, which is straight
        // back, is ignored.
        Step(1, KeyCode.S);
        Step(2, KeyCode.D);
        Step(1, KeyCode.A);
        Assert.Equal("(2.0, 0.0, 0.0)", Player(0).transform.position.ToString());
    }

    [Fact]
    public void Scoring_AFinishedTrailPaysAfterTenSecondsAndARepeatedNodePairNothing()
    {
        StartBattle();
        // The trail goes out to (4,0) and back to (0,0). Only the outbound trail's three pieces
        // exist, because the return joins the same node pair and adds nothing.
        Step(4, KeyCode.D);
        Step(4, KeyCode.A);
        Assert.Equal(3, Shown("line_1").Length);
        Scenes.Run(9.0f);
        // The score is still 0 at 9 s. At 10 s the three-piece trail pays 3 and its pieces are
        // removed.
        Assert.Equal(0, Player(0).GetScore);
        Scenes.Run(1.0f);
        Assert.Equal(3, Player(0).GetScore);
        Assert.Empty(Shown("line_"));
    }

    [Fact]
    public void Scoring_AnUnfinishedTrailGoesUnscoredAfterFiveSecondsAndTheNextNodeStartsAnother()
    {
        StartBattle();
        // This leaves a piece at (1,0) with the head at (2,0), and the piece is gone at 5 s. The
        // next four steps reach (6,0), but only (5,0) gets a piece, because the new trail starts
        // at (4,0).
        Step(2, KeyCode.D);
        Scenes.Run(4.5f);
        Assert.Single(Shown("line_"));
        Scenes.Run(0.5f);
        Assert.Empty(Shown("line_"));
        Step(4, KeyCode.D);
        Assert.Equal(new[] { "line_1_l (5.0, 0.0, 0.0) 0" }, Shown("line_"));
        Scenes.Run(10.0f);
        Assert.Equal(0, Player(0).GetScore);
    }

    [Fact]
    public void Deaths_TouchingTheRivalsUnfinishedTrailKillsButFinishedOrOwnTrailsDoNot()
    {
        StartBattle();
        // Player 2 loops back onto its own unfinished trail and lives.
        foreach (KeyCode key in new[] { KeyCode.LeftArrow, KeyCode.DownArrow, KeyCode.RightArrow, KeyCode.DownArrow, KeyCode.LeftArrow, KeyCode.UpArrow })
            Step(1, key);
        Assert.Equal("(11.0, 7.0, 0.0)", Player(1).transform.position.ToString());

        // Player 1 finishes trails up to node (12, 4), then steps onto player 2's piece at (12, 6).
        Step(12, KeyCode.D);
        Step(6, KeyCode.W);
        Assert.Equal("(0.0, 0.0, 0.0)", Player(0).transform.position.ToString());
        Assert.Equal(new[] { "born_1 (0.0, 0.0, 0.0) 0" }, Shown("born_"));
        Assert.Equal(new[] { "die_1 (12.0, 5.0, 0.0) 0" }, Shown("die_"));
        Assert.Equal(12, Shown("line_1").Length);
        Assert.Equal(5, Shown("line_2").Length);

        // Player 2 steps onto player 1's finished trail at (12, 3) and lives.
        Step(1, KeyCode.RightArrow);
        // Player 2 goes (12,7) and then down to (12,3), which is on player 1's finished trail.
        Step(4, KeyCode.DownArrow);
        Assert.Equal("(12.0, 3.0, 0.0)", Player(1).transform.position.ToString());
        Assert.Empty(Shown("born_2"));
    }

    [Fact]
    public void Effects_RemoveThemselvesWhenTheirAnimationEnds()
    {
        StartBattle();
        Assert.Equal(2, Shown("born_").Length);
        Scenes.Run(1.0f);
        Assert.Empty(Shown("born_"));
        // A die_1 effect is up after the two-step trail's five seconds, and it is gone 0.5 s
        // later.
        Step(2, KeyCode.D);
        Scenes.Run(5.0f);
        Assert.Single(Shown("die_1"));
        Scenes.Run(0.5f);
        Assert.Empty(Shown("die_"));
    }

    [Fact]
    public void MatchEnd_AfterTwoMinutesTheScoresReachTheResults()
    {
        StartBattle();
        // Player 2 finishes a three-piece trail at (8,8). The match is still running after 118 s,
        // and 1.5 s more ends it.
        Step(4, KeyCode.LeftArrow);
        Scenes.Run(118.0f);
        Assert.Equal("Scene/BattleScene", Engine.SceneName);
        Scenes.Run(1.5f);
        Assert.Equal("Scene/over", Engine.SceneName);
        Assert.Equal(3, GameManager.getInstance.Player2FinalScore);
        // Scores show as three digits.
        Assert.Equal(new[] { "000", "003", "player_2" }, new[] { "player_1_score", "player_2_score", "winner" }.Select(name => One(name).GetComponent<Text>().text));
    }

    [Fact]
    public void Results_ATieNamesNobodyTheTextBlinksAndAnyKeyFadesBackToTheMenu()
    {
        StartBattle();
        // Nobody scores, so the match is a tie.
        Scenes.Run(120.0f);
        Text winner = One("winner").GetComponent<Text>();
        Assert.Equal("nobody", winner.text);
        // The winner colour is sampled ten times, 0.4 s apart, and more than one distinct value
        // means the text blinks.
        Assert.True(Enumerable.Range(0, 10).Select(_ => { Scenes.Run(0.4f); return winner.color; }).Distinct().Count() > 1);

        // Any key starts the fade. The mask is half dark 1.5 s later and the menu is back by 3.1
        // s, with the state reset to title.
        Scenes.Run(0.1f, KeyCode.A);
        Scenes.Run(1.4f);
        Assert.InRange(One("mask").GetComponent<Image>().color.a, 0.45f, 0.55f);
        Scenes.Run(1.6f);
        Assert.Equal("Scene/Menu", Engine.SceneName);
        Assert.Equal(GameManagerState.GameState_Title, GameManager.getInstance.GameST);
    }
}
