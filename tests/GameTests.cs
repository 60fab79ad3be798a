using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// The stand-in engine holds static state: one test at a time, each from Engine.Load.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests {
    /// <summary>
    /// Registers the builder under the name test, replacing one an earlier test left, and loads it
    /// at once. The scripts it adds get Awake and Start only on the next Engine.Frame.
    /// </summary>
    static void Scene(Action build) {
        Engine.Scenes["test"] = build;
        Engine.Load("test");
    }

    static void Level(string name) {
        Example.Register();
        if (!Engine.Scenes.ContainsKey(name)) Engine.Scenes[name] = Engine.Scenes["level1"];   // a build that holds levels 4 to 7 on the same board
        Engine.Load(name);
        // This frame starts the level's scripts, and its OnGUI draws the buttons that Click
        // indexes.
        Engine.Frame();
    }

    static void Run(int frames) {
        for (int i = 0; i < frames; i++) Engine.Frame();
    }

    static void Hold(string key, int frames) {
        Engine.Keys.Add(key);
        Run(frames);
        // Engine.Load does not clear Keys, so the key must be released here or it stays held into
        // later steps and tests.
        Engine.Keys.Remove(key);
    }

    static void Click(int button) {
        Rect r = Engine.Buttons[button - 1].rect;
        Engine.Click = new Vector2(r.x + r.width / 2, r.y + r.height / 2);
        // A LoadScene called by the clicked button is carried out at the end of this same frame,
        // so the new scene is already active when Click returns.
        Engine.Frame();
    }

    static Vector3 At(string name) { return GameObject.Find(name).transform.position; }

    static tilescript Board() {
        tilescript ts = new GameObject("Board").AddComponent<tilescript>();
        ts.columns = 16;
        ts.rows = 10;
        ts.prefab = new GameObject("Tile");
        return ts;
    }

    [Fact]
    public void BoardLaysTriggerTilesInItsCells() {
        tilescript ts = null;
        Scene(() => ts = Board());
        Engine.Frame();
        Assert.Equal(160, GameObject.FindGameObjectsWithTag("tile").Length);
        GameObject tile = ts.cells[15, 9];
        // Cell [column, row] sits at (column + 0.5, -(row + 0.5)), so [15, 9] gives (15.5, -9.5).
        Assert.Equal(new Vector3(15.5f, -9.5f, 0), tile.transform.position);
        Assert.Equal(3, tile.layer);
        Assert.True(tile.GetComponent<Collider2D>().isTrigger);
    }

    [Fact]
    public void BasesPutTheirPrefabIntoTheBoardsCells() {
        tilescript ts = null;
        basescript home = null;
        enemybasescript enemyHome = null;
        Scene(() => {
            ts = Board();
            home = ts.gameObject.AddComponent<basescript>();
            enemyHome = ts.gameObject.AddComponent<enemybasescript>();
            home.ts = enemyHome.ts = ts;
            home.prefab = enemyHome.prefab = new GameObject("Base");
        });
        Engine.Frame();
        home.makeHome(new Vector3(2.5f, -3.5f, 0));
        enemyHome.makeHome(new Vector3(13.5f, -8.5f, 0));
        GameObject a = ts.cells[2, 3], b = ts.cells[13, 8];
        // By the same mapping, (2.5, -3.5) falls in cells[2, 3] and (13.5, -8.5) in cells[13, 8].
        Assert.Equal(("home", 2, new Vector3(2.5f, -3.5f, 0)), (a.tag, a.layer, a.transform.position));
        Assert.Equal(("enemy_base", 2, new Vector3(13.5f, -8.5f, 0)), (b.tag, b.layer, b.transform.position));
        Assert.NotSame(home.prefab, a);
    }

    [Fact]
    public void GridLogsTheCentreOfItsOwnRenderer() {
        grid g = null;
        Scene(() => {
            g = new GameObject("Board").AddComponent<grid>();
            g.gameObject.AddComponent<Renderer>().transform.position = new Vector3(8, -5, 0);
        });
        StringWriter log = new StringWriter();
        TextWriter stderr = Console.Error;
        Console.SetError(log);
        // Engine.Log writes to Console.Error. The finally block restores the writer, so later
        // tests log as before even if the frame throws.
        try { Engine.Frame(); } finally { Console.SetError(stderr); }
        Assert.Same(g.GetComponent<Renderer>(), g.bound);
        Assert.Contains("(8, -5, 0)", log.ToString());
    }

    [Fact]
    public void PathfindingMovesTowardThePlayerAtMoveSpeed() {
        GameObject mover = null;
        Scene(() => {
            GameObject player = new GameObject("Player") { tag = "Player" };
            player.transform.position = new Vector3(3, 4, 0);
            mover = new GameObject("Mover");
            mover.AddComponent<pathfinding>();
        });
        Engine.Frame();
        Engine.Frame();
        Vector3 p = mover.transform.position;
        // Awake, Start and Update all run in the first frame, so two Updates have moved the mover
        // 2 * 2/60 units toward (3, 4), along the line where x / y = 3/4.
        Assert.Equal(2 * 2f / 60, Vector3.Distance(new Vector3(0, 0, 0), p), 5);
        Assert.Equal(3f / 4, p.x / p.y, 5);
    }

    [Theory]
    [InlineData("title", 1, "level1"), InlineData("title", 2, "credits"), InlineData("credits", 1, "level1"), InlineData("credits", 2, "title")]
    public void TitleAndCreditsButtonsLoadTheirScenes(string scene, int button, string loaded) {
        Level(scene);
        Click(button);
        Assert.Equal(loaded, SceneManager.GetActiveScene().name);
    }

    [Theory]
    [InlineData("level1", 1), InlineData("level2", 2), InlineData("level3", 3), InlineData("level4", 3)]
    public void LevelsHoldTheirPiecesUntilTheClick(string level, int held) {
        Level(level);
        // These are the first pieces of Square, Enemy and Collector that the level holds back: one
        // in level1, two in level2, and all three in level3 and in level4, which reuses level1's
        // board.
        string[] pieces = new[] { "Square", "Enemy", "Collector" }.Take(held).ToArray();
        Vector3[] start = pieces.Select(At).ToArray();
        Hold("right", 40);
        Assert.Equal(start, pieces.Select(At));
        Click(1);
        Hold("right", 40);
        Assert.All(pieces.Zip(start), p => Assert.NotEqual(p.Second, At(p.First)));
    }

    [Fact]
    public void ArrowKeysMoveTheSquareInsideTheWallsAndTurnsGrowTheTrail() {
        Level("level1");
        Click(1);
        squarescript s = GameObject.Find("Square").GetComponent<squarescript>();
        Hold("right", 8);
        // Eight frames of right move the square one whole cell, from x 0.5 to 1.5.
        Assert.Equal(new Vector3(1.5f, -0.5f, 0), At("Square"));
        Assert.Single(s.array);
        Hold("up", 4);
        Hold("left", 20);
        // Up against the top wall leaves y at -0.5, and left stops at the left wall. Each of the
        // two key changes adds one to the trail, from 1 to 3.
        Assert.Equal(new Vector3(0.5f, -0.5f, 0), At("Square"));
        Assert.Equal(3, s.array.Count);
    }

    [Theory]
    [InlineData("level1", 1, "level2"), InlineData("level1", 2, "title"), InlineData("level7", 1, "credits")]
    public void CoinsCountAndTheGoalWins(string level, int button, string loaded) {
        Level(level);
        Click(1);
        Hold("right", 18);
        // The coin at (3.5, -0.5) has been taken, leaving four of the five.
        Assert.Equal(4, GameObject.FindGameObjectsWithTag("coin").Length);
        Assert.Equal("Coins: 1", GameObject.Find("Money").GetComponent<Text>().text);
        Hold("right", 50);
        // The coins at x 6.5 and 9.5 bring the count to the goal of 3, after which the first
        // button drawn is the win message.
        Assert.Equal("Coins: 3", GameObject.Find("Money").GetComponent<Text>().text);
        Assert.StartsWith("You win!", Engine.Buttons[0].label);
        Click(button);
        Assert.Equal(loaded, SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void EnemiesStealingTheGoalLoseAndTryAgainReloads() {
        Level("level2");
        squarescript s = GameObject.Find("Square").GetComponent<squarescript>();
        GameObject[] coins = GameObject.FindGameObjectsWithTag("coin");
        for (int i = 0; i < 3; i++) {
            // Placing the enemy on a coin makes that frame's contact give the coin to the enemies.
            // Only the third coin, at the goal of 3, sets lose.
            GameObject.Find("Enemy").transform.position = coins[i].transform.position;
            Engine.Frame();
            Assert.Equal(i == 2, s.lose);
        }
        Assert.Equal(3, s.enemyCoins);
        Assert.Equal("You lose :( Click to try again.", Engine.Buttons.Last().label);
        // The last button is the try-again one, and the reload rebuilds the level with all five
        // coins.
        Click(Engine.Buttons.Count);
        Assert.Equal("level2", SceneManager.GetActiveScene().name);
        Assert.Equal(5, GameObject.FindGameObjectsWithTag("coin").Length);
    }

    [Fact]
    public void TheEnemyChasesAlongTheLargerGapAndAHitSendsTheSquareHome() {
        Level("level1");
        GameObject enemy = GameObject.Find("Enemy");
        Run(8);
        Assert.Equal(new Vector3(15.5f, -9.5f, 0), enemy.transform.position);
        Engine.Frame();
        // The enemy waits eight frames, then steps a whole cell on the ninth.
        Assert.Equal(new Vector3(14.5f, -9.5f, 0), enemy.transform.position);
        enemy.transform.position = new Vector3(1.5f, -8.5f, 0);
        Run(10);
        // From (1.5, -8.5), the gap to the square at (0.5, -0.5) is 1 across and 8 down, so the
        // enemy moves along y.
        Assert.Equal(new Vector3(1.5f, -7.5f, 0), enemy.transform.position);
        Click(1);
        Hold("right", 4);
        Assert.Equal(new Vector3(1, -0.5f, 0), At("Square"));
        enemy.transform.position = new Vector3(1.5f, -1, 0);
        Engine.Frame();
        // At (1, -0.5) and (1.5, -1), the boxes are 0.5 apart on each axis. They collide, and the
        // square goes back to its start.
        Assert.Equal(new Vector3(0.5f, -0.5f, 0), At("Square"));
    }

    [Fact]
    public void TheCollectorTakesTheNearestCoin() {
        Level("level1");
        squarescript s = GameObject.Find("Square").GetComponent<squarescript>();
        GameObject collector = GameObject.Find("Collector");
        Run(6 * 30 - 1);   // six units to the coin at (9.5, -0.5), one every 30 frames
        Assert.Equal(new Vector3(9.5f, -0.5f, 0), collector.transform.position);
        // The collector has reached the coin and taken it: one coin for the enemies, four left.
        Assert.Equal((1, 4), (s.enemyCoins, GameObject.FindGameObjectsWithTag("coin").Length));
        collector.transform.position = new Vector3(5.5f, -1.5f, 0);   // nearer to (6.5, -0.5) than to (3.5, -0.5)
        Run(2 * 30);
        Assert.Equal(new Vector3(6.5f, -0.5f, 0), collector.transform.position);
        Assert.Equal((2, 3), (s.enemyCoins, GameObject.FindGameObjectsWithTag("coin").Length));
    }
}
