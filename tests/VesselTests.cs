/*
 * Drives a full game through the Game and Program helpers. Each test starts a game, plays scripted
 * steps and player commands with Program.Play, then checks the repairables' hp and bubbles
 * (RepairCondition), the player's held item, the UI fill bars and the active scene index.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class VesselTests
{
    /// <summary>
    /// One frame's decay, used below for the hp loss during the frame that carries an Action.
    /// </summary>
    const float dt = Program.DeltaTime;

    [Fact]
    public void TheRightToolRepairsAndHealsUpToMaxHpAWrongOneDoesNothing()
    {
        Game.Start();
        CharacterMovement player = Game.Player(0);
        Engine engine = Game.Find<Engine>();
        Oxygenrecycler recycler = Game.Find<Oxygenrecycler>();
        // Plays long enough for the repairables to carry bubbles before the tool is taken.
        Program.Play("100*");
        ToolBase tool = Game.TakeTool(player);

        Game.Place(player, 3, 0);
        Program.Play("3* 0 Move Vertical=1");
        RepairCondition bubble = recycler.RepairCondition;
        float oxygen = recycler.currentHp;
        // The recycler's bubble does not ask for this tool, so the tool and the bubble both stay,
        // and hp only loses one frame: oxygen - damageSpeed * dt.
        Program.Play("0 Action");
        Assert.Same(tool, player._inventoryItem);
        Assert.Same(bubble, recycler.RepairCondition);
        Assert.Equal(oxygen - recycler.damageSpeed * dt, recycler.currentHp, 3);

        Game.Place(player, -3, 0);
        Program.Play("3*");
        bubble = engine.RepairCondition;
        // This tool matches the engine's bubble, so the held item is cleared and the bubble is
        // removed.
        Program.Play("0 Action");
        Assert.Null(player._inventoryItem);
        Assert.Null(engine.RepairCondition);
        // A destroyed Unity object compares as false, so these asserts show the bubble and the
        // tool were destroyed.
        Assert.False(bubble);
        Assert.False(tool);
        // The engine is refilled to maxHp, then loses the same frame's decay.
        Assert.Equal(engine.maxHp - engine.damageSpeed * dt, engine.currentHp, 3);

        Program.Play("100*");
        // Player 1 takes a fresh tool and walks up to the recycler, whose bubble asks for it.
        Game.TakeTool(Game.Player(1));
        Program.Play("3* 1 Move Vertical=1");
        oxygen = recycler.currentHp;
        Program.Play("1 Action");
        Assert.Null(recycler.RepairCondition);
        // Here hp rises by repairValue on top of its current value, still less one frame of decay.
        Assert.Equal(oxygen + recycler.repairValue - recycler.damageSpeed * dt, recycler.currentHp, 3);
    }

    [Fact]
    public void ABubbleAskingForTheHeldToolIsHighlightedWhileInRange()
    {
        Game.Start();
        Engine engine = Game.Find<Engine>();
        Program.Play("100*");
        Game.TakeTool(Game.Player(0));
        // The highlight is a child object under the bubble: none out of range, one after stepping
        // up, none again after stepping back.
        Assert.Equal(0, engine.RepairCondition.transform.childCount);
        Program.Play("3* 0 Move Vertical=1");
        Assert.Equal(1, engine.RepairCondition.transform.childCount);
        Program.Play("3* 0 Move Vertical=-1");
        Assert.Equal(0, engine.RepairCondition.transform.childCount);
    }

    [Fact]
    public void EveryRoundTimeTheRepairablesGetABubble()
    {
        Game.Start();
        Engine engine = Game.Find<Engine>();
        Program.Play("98*");
        Assert.Null(engine.RepairCondition);
        Program.Play("3*");
        // The bubble is created between 98 and 101 played steps, asks for WD41, and sits under the
        // engine at the BubblePosition offset.
        Assert.Equal(eToolType.WD41, engine.RepairCondition.ToolType);
        Assert.Same(engine.transform, engine.RepairCondition.transform.parent);
        Assert.Equal(engine.transform.position + engine.BubblePosition, engine.RepairCondition.transform.position);
    }

    [Fact]
    public void ARoundKeepsABubbleAndGivesNoneForNoToolsOrNothing()
    {
        Game.Start();
        Engine engine = Game.Find<Engine>();
        // An empty tool list and a list holding only Nothing both leave a repairable without a
        // bubble.
        Game.Find<Oxygenrecycler>().NeededRepairTools = new eToolType[0];
        Game.Find<Waterleak>().NeededRepairTools = new[] { eToolType.Nothing };
        Program.Play("101*");
        RepairCondition bubble = engine.RepairCondition;
        // Changing the needed tools does not replace a bubble that is already there.
        engine.NeededRepairTools = new[] { eToolType.Tape };
        Program.Play("100*");
        Assert.Same(bubble, engine.RepairCondition);
        Assert.Equal(eToolType.WD41, bubble.ToolType);
        Assert.Null(Game.Find<Oxygenrecycler>().RepairCondition);
        Assert.Null(Game.Find<Waterleak>().RepairCondition);
    }

    [Fact]
    public void EngineHpFillsTheTravelBarToTheWin()
    {
        Game.Start();
        DamageDealerManager manager = Game.Find<DamageDealerManager>();
        Program.Play("20*");
        // After 20 steps the engine is at 98 hp, as HpDecaysAndDrivesSmokeAndBars checks, and the
        // bar shows 98 / MaxDistanceToTravel.
        Assert.Equal(98 / manager.MaxDistanceToTravel, manager.progressBar.fillAmount, 4);
        // Lowering the distance lets the win come within 19 more steps: scene 1 loads, then the
        // next log holds "wind" and scene 0 returns.
        manager.MaxDistanceToTravel = 150;
        string log = Game.Log("19*");
        Assert.Equal(1, SceneManager.activeScene);
        log += Game.Log("");
        Assert.Contains("wind", log);
        Assert.Equal(0, SceneManager.activeScene);
    }

    [Fact]
    public void EmptyOxygenLoses()
    {
        Game.Start();
        // This drains the oxygen; the log must contain "loose" before scene 0 comes back.
        Program.Play("480*");
        Assert.Equal(1, SceneManager.activeScene);
        Assert.Contains("loose", Game.Log("30*"));
        Assert.Equal(0, SceneManager.activeScene);
    }

    [Fact]
    public void HpDecaysAndDrivesSmokeAndBars()
    {
        Game.Start();
        Engine engine = Game.Find<Engine>();
        Oxygenrecycler recycler = Game.Find<Oxygenrecycler>();
        DamageDealerManager manager = Game.Find<DamageDealerManager>();
        Program.Play("20*");
        Assert.Equal(98, engine.currentHp, 3);
        Assert.Equal(96, recycler.currentHp, 3);
        // While damage is light the emission rate stays at 0.1; later it follows (1 - hp / maxHp)
        // * maxParticles.
        Assert.Equal(0.1f, engine.particles.emission.rateOverTime);
        Assert.Equal(0.98f, manager.engineHpUi.fillAmount, 4);
        Assert.Equal(0.96f, manager.engineO2Ui.fillAmount, 4);

        Program.Play("150*");
        Assert.Equal(0.1f, engine.particles.emission.rateOverTime);
        Assert.Equal((1 - recycler.currentHp / recycler.maxHp) * recycler.maxParticles, recycler.particles.emission.rateOverTime, 4);
        Program.Play("200*");
        Assert.Equal((1 - engine.currentHp / engine.maxHp) * engine.maxParticles, engine.particles.emission.rateOverTime, 4);
    }

    [Fact]
    public void HpDipsBelowZeroForAFrameAtMost()
    {
        Game.Start();
        Engine engine = Game.Find<Engine>();
        Program.Play("");
        // 0.05 hp is less than one frame's decay, so hp goes below zero for one frame and reads 0
        // on the next.
        engine.currentHp = 0.05f;
        Program.Play("");
        Program.Play("");
        Assert.Equal(0, engine.currentHp);
    }

    [Fact]
    public void TentacleArmsComeOneAtATimeAndARepairedOneComesBack()
    {
        Game.Start();
        CharacterMovement player = Game.Player(0);
        TentacleSpawnerManager spawner = Game.Find<TentacleSpawnerManager>();
        // A spawn interval of 1 makes the arrival of each arm predictable.
        spawner.SpawntimeMin = spawner.SpawnTimeMax = 1;
        foreach (Tentaclearm tentacle in spawner.TentacleArms)
            tentacle.NeededRepairTools = new[] { eToolType.Axe };
        Program.Play("21*");
        Tentaclearm arm = Assert.Single(spawner.TentacleArms, a => a.isActiveAndEnabled);
        Assert.Equal(eToolType.Axe, arm.RepairCondition.ToolType);
        Program.Play("20*");
        Assert.All(spawner.TentacleArms, a => Assert.True(a.isActiveAndEnabled));

        Game.Place(player, -6, 0);
        Game.TakeTool(player);
        // The player starts 2.5 units to the right of the arm and steps left for two frames to
        // reach it.
        Game.Place(player, arm.transform.position.x + 2.5f, 0);
        Program.Play("2* 0 Move Horizontal=-1");
        Program.Play("0 Action");
        // The Axe repair disables the arm and uses up the tool, and the arm is active again with a
        // new Axe bubble within 20 steps.
        Assert.False(arm.isActiveAndEnabled);
        Assert.Null(player._inventoryItem);
        Program.Play("20*");
        Assert.True(arm.isActiveAndEnabled);
        Assert.Equal(eToolType.Axe, arm.RepairCondition.ToolType);
    }
}
