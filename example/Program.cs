// The host's part of a Unity build of the game, on the stand-in engine: the scenes that the build holds,
// the frame loop, and keyboard and mouse as typed commands.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The board is 16 by 10 cells. Cell centres sit at half units, and each of these five entries gets
/// one coin in Level, matching the coinTotal of 5 set there.
/// </summary>
public static class Example {
    static Vector2[] coins = { new Vector2(3.5f, -0.5f), new Vector2(6.5f, -0.5f), new Vector2(9.5f, -0.5f), new Vector2(3.5f, -5.5f), new Vector2(12.5f, -7.5f) };

    public static void Register() {
        Engine.Scenes["title"] = () => new GameObject("Title").AddComponent<title>();
        Engine.Scenes["credits"] = () => new GameObject("Credits").AddComponent<credits>();
        // All three level names share the Level builder. Engine.Load logs a name with no entry
        // here, and the current scene stays.
        foreach (string level in new[] { "level1", "level2", "level3" }) Engine.Scenes[level] = Level;
    }

    /// <summary>
    /// Engine's contact check treats every collider as a 1x1 box, so each piece gets a
    /// BoxCollider2D for its touches to be reported. Scripts find the piece by its tag.
    /// </summary>
    static GameObject Body(string name, string tag, float x, float y) {
        GameObject o = new GameObject(name) { tag = tag };
        o.transform.position = new Vector3(x, y, 0);
        o.AddComponent<BoxCollider2D>();
        return o;
    }

    // one board for all three levels; what they show differently the scripts decide from the scene's name
    static void Level() {
        GameObject board = new GameObject("Board");
        board.transform.position = new Vector3(8, -5, 0);
        tilescript ts = board.AddComponent<tilescript>();
        ts.columns = 16;
        ts.rows = 10;
        ts.prefab = new GameObject("Tile");
        board.AddComponent<grid>();
        board.AddComponent<Renderer>();
        // The walls keep the square's centre on the board's cell centres: x from 0.5 to 15.5, y
        // from -0.5 to -9.5.
        GameObject square = Body("Square", "player_square", 0.5f, -0.5f);
        square.AddComponent<Rigidbody2D>();
        squarescript s = square.AddComponent<squarescript>();
        s.startX = s.leftWall = 0.5f;
        s.startY = s.upWall = -0.5f;
        s.rightWall = 15.5f;
        s.downWall = -9.5f;
        s.coinTotal = 5;
        s.coinGoal = 3;
        s.enemyObj = Body("Enemy", "enemy", 15.5f, -9.5f);
        s.enemyObj.AddComponent<enemy>();
        s.collectObj = Body("Collector", "enemy", 15.5f, -0.5f);
        s.collectObj.AddComponent<collector>();
        foreach (Vector2 p in coins) {
            GameObject coin = Body("Coin", "coin", p.x, p.y);
            // Because coins are triggers, Engine sends OnTriggerEnter2D when a piece touches one,
            // not OnCollisionEnter2D.
            coin.GetComponent<Collider2D>().isTrigger = true;
            coin.AddComponent<coinscript>().coin = coin;
        }
        // Show finds this text by the name Money. Scenes without it print only their buttons.
        s.gui_money = new GameObject("Money").AddComponent<Text>();
        s.gui_money.text = "Coins: 0";
    }

    static string At(GameObject o) { return "(" + o.transform.position.x + ", " + o.transform.position.y + ")"; }

    static void Show() {
        Console.WriteLine("scene " + SceneManager.GetActiveScene().name);
        // Buttons are numbered from 1, as the click command reads them. Newlines are dropped so
        // each button prints on one line.
        for (int i = 0; i < Engine.Buttons.Count; i++)
            Console.WriteLine("  button " + (i + 1) + ": " + Engine.Buttons[i].label.Replace("\n", ""));
        GameObject money = GameObject.Find("Money");
        if (money == null) return;
        Console.WriteLine("  " + money.GetComponent<Text>().text + "; Square " + At(GameObject.Find("Square")) + ", enemy " + At(GameObject.Find("Enemy")) + ", collector " + At(GameObject.Find("Collector")));
        Console.WriteLine("  coins left: " + string.Join(" ", GameObject.FindGameObjectsWithTag("coin").Select(At)));
    }

    static void Run(int frames) {
        for (int i = 0; i < frames; i++) Engine.Frame();
    }

    static void Main() {
        Register();
        Engine.Load("title");
        // One frame runs first, so the scripts have started and OnGUI has filled Engine.Buttons
        // before they are listed.
        Run(1);
        Show();
        string line;
        while ((line = Console.ReadLine()) != null && line.Trim() != "quit") {
            string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            int n = 0;
            // A command counts only as one word and one positive whole number. For example, "left
            // 12" gives n = 12, while "left", "left 0" or "left x" fall through to the usage line.
            bool counted = w.Length == 2 && int.TryParse(w[1], out n) && n > 0;
            if (counted && new[] { "up", "down", "left", "right" }.Contains(w[0])) {
                Engine.Keys.Add(w[0]);
                Run(n);
                // The key is released after its frames, so later commands start with nothing held.
                Engine.Keys.Remove(w[0]);
            } else if (counted && w[0] == "wait") {
                Run(n);
            } else if (counted && w[0] == "click" && n <= Engine.Buttons.Count) {
                Rect r = Engine.Buttons[n - 1].rect;
                // The click lands at the centre of the rect: a button at (300, 200) sized 200x40
                // is clicked at (400, 220). Engine clears Click after that frame.
                Engine.Click = new Vector2(r.x + r.width / 2, r.y + r.height / 2);
                Run(2);   // the frame of the click, and one that draws what it leads to
            } else {
                Console.WriteLine("commands: up|down|left|right N (hold for N frames), wait N (frames), click N (button N), quit");
                // continue skips Show, since no frame has run.
                continue;
            }
            Show();
        }
    }
}
