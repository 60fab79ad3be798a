using System;
using System.IO;
using UnityEngine;
using Xunit;

// The stand-in engine holds static state: one test at a time, each from Engine.Load.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests {
    static void Scene(Action build) {
        Engine.Scenes["test"] = build;
        Engine.Load("test");
    }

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
            home.prefab.AddComponent<BoxCollider2D>();
        });
        Engine.Frame();
        home.makeHome(new Vector3(2.5f, -3.5f, 0));
        enemyHome.makeHome(new Vector3(13.5f, -8.5f, 0));
        GameObject a = ts.cells[2, 3], b = ts.cells[13, 8];
        Assert.Equal(("home", 2, new Vector3(2.5f, -3.5f, 0)), (a.tag, a.layer, a.transform.position));
        Assert.Equal(("enemy_base", 2, new Vector3(13.5f, -8.5f, 0)), (b.tag, b.layer, b.transform.position));
        Assert.NotSame(home.prefab, a);
        Assert.NotNull(a.GetComponent<BoxCollider2D>());
    }

    [Fact]
    public void GridLogsTheCentreOfItsOwnRenderer() {
        grid g = null;
        Scene(() => {
            g = new GameObject("Board").AddComponent<grid>();
            g.gameObject.AddComponent<Renderer>().transform.position = new Vector3(8, -5, 0);
            new GameObject("Other").AddComponent<Renderer>();
        });
        StringWriter log = new StringWriter();
        TextWriter stderr = Console.Error;
        Console.SetError(log);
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
        Assert.Equal(2 * 2f / 60, Vector3.Distance(new Vector3(0, 0, 0), p), 5);
        Assert.Equal(3f / 4, p.x / p.y, 5);
    }
}
