using System;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

public class ToolTests
{
    const float dt = Program.DeltaTime;

    [Fact]
    public void MoveAxesPushTheBodyFlipTheSpriteAndTurnTheTrigger()
    {
        Game.Start();
        CharacterMovement player = Game.Player(0);
        Rigidbody2D body = player.GetComponent<Rigidbody2D>();

        Program.Play("0 Move Horizontal=0.5, 0 Move Vertical=-1");
        Assert.True(player.GetComponent<SpriteRenderer>().flipX);
        Assert.Equal(new Vector2(0, -1.5f), player.TriggerCollider.offset);
        Assert.Equal(MathF.Sqrt(1.25f), player.GetComponent<Animator>().GetFloat("speed"), 4);
        Program.Play("");
        Assert.Equal(player.MovementSpeed * dt / body.mass * dt / (1 + dt * body.drag), body.velocity.magnitude, 4);
        Assert.Equal(-2, body.velocity.y / body.velocity.x, 4);

        Program.Play("0 Move Horizontal=-1");
        Assert.False(player.GetComponent<SpriteRenderer>().flipX);
        Assert.Equal(new Vector2(-0.5f, 0), player.TriggerCollider.offset);
        Program.Play("0 Move Horizontal=1, 0 Move Vertical=0.5");
        Assert.Equal(new Vector2(0.5f, 0), player.TriggerCollider.offset);
        Program.Play("0 Move Vertical=1");
        Assert.Equal(new Vector2(0, 0.5f), player.TriggerCollider.offset);
    }

    [Fact]
    public void ActionAtASupplyBoxSpawnsAHeldToolThatFollows()
    {
        Game.Start();
        CharacterMovement player = Game.Player(0);
        Program.Play("");
        Program.Play("0 Action");
        Assert.Null(player._inventoryItem);
        Assert.Empty(Object.FindObjectsOfType<ToolBase>());

        Program.Play("2* 0 Move Vertical=-1");
        Program.Play("0 Action");
        ToolBase tool = Assert.IsType<WD41>(player._inventoryItem);
        Assert.Same(tool.WidthoutOutline, tool.GetComponent<SpriteRenderer>().sprite);
        Program.Play("5* 0 Move Horizontal=1");
        Assert.Equal(player.transform.position.x, tool.transform.position.x, 4);
        Assert.Equal(player.transform.position.y - 0.4f, tool.transform.position.y, 4);
    }

    [Fact]
    public void ActionCatchesAnAirborneToolInRangeButLeavesOneAnotherPlayerHolds()
    {
        Game.Start();
        ToolBase tool = Game.TakeTool(Game.Player(0));
        Game.Place(Game.Player(1), 1.5f, 0);
        Program.Play("0 throw, 0 Aim Horizontal=1");
        Program.Play("0 Aim Horizontal=1");
        Program.Play("10*");
        Assert.True(tool.airborn);

        Program.Play("1 Action");
        Assert.Same(tool, Game.Player(1)._inventoryItem);
        Assert.False(tool.airborn);
        Assert.True(tool._collider.isTrigger);

        Game.Place(Game.Player(0), 1.5f, 0);
        Program.Play("");
        Assert.Contains(tool, Game.Player(0)._toolsInRange);
        Program.Play("0 Action");
        Assert.Null(Game.Player(0)._inventoryItem);
        Assert.Same(tool, Game.Player(1)._inventoryItem);
    }

    [Fact]
    public void ActionWithNoRepairableInRangeDropsTheToolWhichIsTakenBeforeTheBox()
    {
        Game.Start();
        CharacterMovement player = Game.Player(0);
        ToolBase tool = Game.TakeTool(player);
        Program.Play("");
        Program.Play("0 Action");
        Assert.Null(player._inventoryItem);
        Assert.Equal(player.transform.position, tool.transform.position);
        Assert.True(tool._rigidbody.simulated);
        Assert.True(tool._collider.isTrigger);
        Assert.Same(tool.WithOutline, tool.GetComponent<SpriteRenderer>().sprite);

        Program.Play("");
        Program.Play("0 Action");
        Assert.Same(tool, player._inventoryItem);
        Assert.Single(Object.FindObjectsOfType<ToolBase>());
    }

    [Fact]
    public void HoldingThrowChargesAndAimsReleaseThrowsAtFullForceOutOfRange()
    {
        Game.Start();
        CharacterMovement player = Game.Player(0);
        ToolBase tool = Game.TakeTool(player);
        Program.Play("");
        Program.Play("0 Action");
        Program.Play("");
        Program.Play("0 Action");
        Assert.Contains(tool, player._toolsInRange);

        Program.Play("50* 0 throw, 0 Aim Horizontal=1");
        Assert.Equal(player.maxCharge, player.charge);
        Assert.True(player.aimIndicator.activeSelf);
        Assert.Equal(-90, player.aimIndicator.transform.eulerAngles.z, 3);
        Program.Play("0 Aim Horizontal=1");
        Assert.Null(player._inventoryItem);
        Assert.DoesNotContain(tool, player._toolsInRange);
        Assert.False(player.aimIndicator.activeSelf);
        Assert.False(tool._collider.isTrigger);

        Program.Play("");
        Assert.Equal(3600, Force(tool), 0);
        Assert.Equal(0, tool._rigidbody.velocity.y, 4);
        Assert.Equal(11, tool.gameObject.layer);
        Program.Play("10*");
        Assert.Equal(10, tool.gameObject.layer);
        Assert.True(tool.airborn);
    }

    [Fact]
    public void ALeastChargedThrowHasNearly1800ForceAndIsCaughtBySomethingSolid()
    {
        Game.Start();
        CharacterMovement player = Game.Player(0);
        ToolBase tool = Game.TakeTool(player);
        Game.Place(player, -7, 2.9f);
        Program.Play("0 throw, 0 Aim Horizontal=1");
        float charge = player.charge;
        Program.Play("0 Aim Horizontal=1");
        Program.Play("");
        Assert.Equal(1800 + 1800 * charge / player.maxCharge, Force(tool), 0);

        Program.Play("3*");
        Assert.False(tool.airborn);
        Assert.True(tool._collider.isTrigger);
        Assert.Equal(Vector2.zero, tool._rigidbody.velocity);
        Assert.Equal(10, tool.gameObject.layer);
    }

    /// <summary>The force that gave a thrown tool its velocity in one frame.</summary>
    static float Force(ToolBase tool) =>
        tool._rigidbody.velocity.magnitude * tool._rigidbody.mass * (1 + dt * tool._rigidbody.drag) / dt;
}
