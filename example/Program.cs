// The host's part, what the Unity editor and player give the scripts: the two scenes as the build
// settings list them, the start on scene 0, the players' input and a line of state after each input line.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Rewired;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public static class Program
{
    public const float DeltaTime = 0.05f;

    public static void Main()
    {
        Start();
        for (string line; (line = Console.ReadLine()) != null;)
        {
            Play(line);
            Console.WriteLine(State());
        }
    }

    public static void Start()
    {
        SceneManager.AddScene(0, () => new GameObject("Title").AddComponent<quickChangeScene>());
        SceneManager.AddScene(1, BuildVessel);
        SceneManager.LoadScene(0);
    }

    /// <summary>One line of input: N frames when it starts with "N*", else one, holding its comma-separated
    /// items, each a player id and a button name or "axis=value".</summary>
    public static void Play(string line)
    {
        int frames = 1;
        int star = line.IndexOf('*');
        if (star >= 0)
        {
            frames = int.Parse(line[..star]);
            line = line[(star + 1)..];
        }
        var buttons = new[] { new List<string>(), new List<string>() };
        var axes = new[] { new Dictionary<string, float>(), new Dictionary<string, float>() };
        foreach (string item in line.Split(',', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries))
        {
            string[] idAndName = item.Split(' ', 2);
            int id = int.Parse(idAndName[0]);
            string[] axis = idAndName[1].Split('=');
            if (axis.Length == 2)
                axes[id][axis[0].Trim()] = float.Parse(axis[1], CultureInfo.InvariantCulture);
            else
                buttons[id].Add(idAndName[1].Trim());
        }
        for (int frame = 0; frame < frames; frame++)
        {
            for (int id = 0; id < 2; id++)
                ReInput.players.GetPlayer(id).SetInput(buttons[id], axes[id]);
            SceneManager.Frame(DeltaTime);
        }
    }

    public static string State()
    {
        var parts = new List<string> { "scene " + SceneManager.activeScene };
        CharacterMovement[] players = Object.FindObjectsOfType<CharacterMovement>();
        foreach (CharacterMovement player in players)
            parts.Add($"P{player.playerID} {At(player.transform)} {(player._inventoryItem ? player._inventoryItem.Type : "-")}"
                + (player.aimIndicator.activeSelf ? $" charge {player.charge:0.00} aim {player.aimIndicator.transform.eulerAngles.z:0}" : ""));
        IEnumerable<RepairableEntityBase> repairables = Object.FindObjectsOfType<RepairableEntityBase>()
            .Union(Object.FindObjectsOfType<TentacleSpawnerManager>().SelectMany(spawner => spawner.TentacleArms));
        foreach (RepairableEntityBase repairable in repairables)
            parts.Add(repairable.gameObject.name + (!repairable.isActiveAndEnabled ? " off" : $" {repairable.currentHp:0.0} "
                + (repairable.RepairCondition ? repairable.RepairCondition.ToolType + (repairable.RepairCondition.transform.childCount > 0 ? "*" : "") : "-")));
        IEnumerable<ToolBase> loose = Object.FindObjectsOfType<ToolBase>().Where(tool => players.All(player => player._inventoryItem != tool));
        if (loose.Any())
            parts.Add("tools " + string.Join(" ", loose.Select(tool => $"{tool.Type}{At(tool.transform)}{(tool.airborn ? "flying" : "")}L{tool.gameObject.layer}")));
        foreach (Engine engine in Object.FindObjectsOfType<Engine>())
            parts.Add($"smoke {engine.particles.emission.rateOverTime:0.0}");
        foreach (Oxygenrecycler recycler in Object.FindObjectsOfType<Oxygenrecycler>())
            parts.Add($"O2 smoke {recycler.particles.emission.rateOverTime:0.0}");
        foreach (DamageDealerManager manager in Object.FindObjectsOfType<DamageDealerManager>())
            parts.Add($"bars {manager.engineHpUi.fillAmount:0.00} {manager.engineO2Ui.fillAmount:0.00} {manager.progressBar.fillAmount:0.00}");
        return string.Join(" | ", parts);
    }

    static string At(Transform transform) => string.Create(CultureInfo.InvariantCulture, $"({transform.position.x:0.0},{transform.position.y:0.0})");

    /// <summary>Scene 1: the vessel, wired as the scripts expect.</summary>
    static void BuildVessel()
    {
        BubbleFactory factory = new GameObject("BubbleFactory").AddComponent<BubbleFactory>();
        factory.PrefabPressurValue = Bubble(eToolType.PressureValve);
        factory.PrefabTape = Bubble(eToolType.Tape);
        factory.PrefabAxe = Bubble(eToolType.Axe);
        factory.PrefabTentacleRepellant = Bubble(eToolType.TentacleRepellant);
        factory.PrefabWD41 = Bubble(eToolType.WD41);
        factory.BubbleBackground = GameObject.Prefab("BubbleBackground").transform;

        var characters = new List<CharacterMovement>();
        foreach ((int id, float x) in new[] { (0, -3f), (1, 3f) })
        {
            GameObject body = Placed("Player " + id, x, 0, 1.2f, true);
            body.AddComponent<SpriteRenderer>();
            body.AddComponent<Animator>();
            body.AddComponent<Rigidbody2D>().drag = 10;
            body.GetComponent<Collider2D>().offset = new Vector2(0.5f, 0);
            var aimIndicator = new GameObject("Aim indicator");
            aimIndicator.transform.SetParent(body.transform);
            aimIndicator.SetActive(false);
            CharacterMovement character = body.AddComponent<CharacterMovement>();
            character.playerID = id;
            character.MovementSpeed = 800;
            character.TriggerCollider = body.GetComponent<Collider2D>();
            character.aimIndicator = aimIndicator;
            characters.Add(character);
        }

        foreach ((ToolBase tool, float x) in new[] { (Tool<Axe>(), -6f), (Tool<WD41>(), -3f), (Tool<Tape>(), 0f), (Tool<PressureValve>(), 3f), (Tool<TentacleRepellant>(), 6f) })
            Placed("Box " + tool.Type, x, -3, 0.5f, true).AddComponent<ItemSpawnBox>().ToolPrefab = tool;

        Engine engine = Placed("Engine", -3, 2.5f, 1, false).AddComponent<Engine>();
        engine.NeededRepairTools = new[] { eToolType.WD41 };
        engine.maxHp = 100;
        engine.damageSpeed = 2;
        engine.repairValue = 25;
        engine.maxParticles = 50;
        engine.particles = engine.gameObject.AddComponent<ParticleSystem>();

        Oxygenrecycler recycler = Placed("Oxygenrecycler", 3, 2.5f, 1, false).AddComponent<Oxygenrecycler>();
        recycler.NeededRepairTools = new[] { eToolType.PressureValve };
        recycler.maxHp = 100;
        recycler.damageSpeed = 4;
        recycler.repairValue = 25;
        recycler.maxParticles = 50;
        recycler.particles = recycler.gameObject.AddComponent<ParticleSystem>();

        Placed("Waterleak", 0, 2.5f, 1, false).AddComponent<Waterleak>().NeededRepairTools = new[] { eToolType.Tape, eToolType.Nothing };

        TentacleSpawnerManager spawner = new GameObject("TentacleSpawnerManager").AddComponent<TentacleSpawnerManager>();
        spawner.SpawntimeMin = 8;
        spawner.SpawnTimeMax = 15;
        spawner.TentacleArms = new[] { -7f, 7f }.Select(x =>
        {
            GameObject arm = Placed(x < 0 ? "Tentaclearm L" : "Tentaclearm R", x, 0, 1, false);
            arm.SetActive(false);
            Tentaclearm tentacle = arm.AddComponent<Tentaclearm>();
            tentacle.NeededRepairTools = new[] { eToolType.TentacleRepellant, eToolType.Axe };
            return tentacle;
        }).ToArray();

        DamageDealerManager manager = new GameObject("DamageDealerManager").AddComponent<DamageDealerManager>();
        manager.RoundTime = 5;
        manager.TravelUpdateTime = 1;
        manager.MaxDistanceToTravel = 2000;
        manager.characters = characters;
        manager.EngineEntity = engine;
        manager.o2Entity = recycler;
        manager.engineHpUi = new GameObject("Engine HP bar").AddComponent<Image>();
        manager.engineO2Ui = new GameObject("Oxygen bar").AddComponent<Image>();
        manager.progressBar = new GameObject("Travel bar").AddComponent<Image>();
    }

    static GameObject Placed(string name, float x, float y, float radius, bool trigger)
    {
        var placed = new GameObject(name);
        placed.transform.position = new Vector3(x, y);
        CircleCollider2D collider = placed.AddComponent<CircleCollider2D>();
        collider.radius = radius;
        collider.isTrigger = trigger;
        return placed;
    }

    static RepairCondition Bubble(eToolType toolType)
    {
        RepairCondition bubble = GameObject.Prefab("Bubble " + toolType).AddComponent<RepairCondition>();
        bubble.ToolType = toolType;
        return bubble;
    }

    static ToolBase Tool<T>() where T : ToolBase, new()
    {
        GameObject prefab = GameObject.Prefab(typeof(T).Name);
        prefab.AddComponent<SpriteRenderer>();
        Rigidbody2D body = prefab.AddComponent<Rigidbody2D>();
        body.mass = 2;
        body.drag = 10;
        CircleCollider2D collider = prefab.AddComponent<CircleCollider2D>();
        collider.radius = 0.4f;
        collider.isTrigger = true;
        T tool = prefab.AddComponent<T>();
        tool.WithOutline = new Sprite { name = prefab.name + " outlined" };
        tool.WidthoutOutline = new Sprite { name = prefab.name };
        return tool;
    }
}
