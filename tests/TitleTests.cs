using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class TitleTests
{
    [Fact]
    public void AnyButtonOfPlayerZeroLoadsTheGame()
    {
        Program.Start();
        Program.Play("");
        Assert.Equal(0, SceneManager.activeScene);

        Program.Play("0 Action");

        Assert.Equal(1, SceneManager.activeScene);
        Assert.Equal(2, Object.FindObjectsOfType<CharacterMovement>().Length);
    }
}
