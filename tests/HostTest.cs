using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using TMPro;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Starts the program as the host does, in a data folder of its own, and keeps what it logs.
public abstract class HostTest : IDisposable
{
    protected readonly List<string> log = new List<string>();
    protected readonly string folder = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));

    protected HostTest()
    {
        Directory.CreateDirectory(folder);
        Environment.SetEnvironmentVariable("GAME_DATA_PATH", folder);
        Engine.Output = log.Add;
    }

    public void Dispose()
    {
        Engine.Reset();
        Game.Manager = null;
        Directory.Delete(folder, true);
    }

    protected void Run(params string[] commands)
    {
        foreach (string command in commands) Program.Execute(command);
    }

    protected GameObject Find(string name) { return Engine.Find(name); }
    protected T Get<T>(string name) { return Find(name).GetComponent<T>(); }
    protected string Text(string name) { return Get<TMP_Text>(name).text; }
    protected bool Shown(string name) { return Find(name) != null; }
    // The numbers of the tiles whose child so named is shown.
    protected List<int> TilesShowing(string child) { return Enumerable.Range(1, Scenes.TileCount).Where(i => Shown("tile (" + i + ")/" + child)).ToList(); }

    protected static PawnManager Pawns { get { return Game.Manager.pawn_manager; } }
    protected static CharacterBehaviour Current { get { return Pawns.GetCurrentCharacter(); } }
    protected static CharacterBehaviour Character(Enumerations.eCharacter name) { return Pawns.GetSpecificCharacter(name); }

    // The designer's start in the game scene, with the first instruction closed.
    protected void StartGame()
    {
        Program.Start("game");
        Run("click Instruction (1)/CloseButton");
    }

    // The right answer's text to the question the window shows, from the lesson's data.
    protected string RightAnswer()
    {
        string question = Text("Window/Question");
        return Game.Manager.text_data_controller.GetLocalizedQuestions()
            .First(q => q.question_text == question).answers.First(a => a.is_correct).answer_text;
    }

    // Draws a question and answers it right or wrong, then closes the window.
    protected void Answer(bool right)
    {
        Run("click QuestionDeck");
        string answer = RightAnswer();
        GameObject button = Enumerable.Range(1, 4).Select(i => Find("Answer (" + i + ")"))
            .First(b => (Text(b.name + "/Text") == answer) == right);
        Run("click " + button.name, "click Window/CloseButton");
    }

    protected List<GameObject> ClickableTiles()
    {
        return Engine.ActiveObjects().Where(g => g.name.StartsWith("tile (") && Engine.Clickable(g)).ToList();
    }
}
