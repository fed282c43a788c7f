using System.Linq;
using UnityEngine;
using Xunit;

public class JobTests : World
{
    [Fact]
    public void Job10_StartCountdown()
    {
        PlayerSpawner spawner = Load("1Player");
        StartTimer start = Find<StartTimer>();
        GameObject player = spawner.players[0];
        Vector3 before = player.transform.position;
        Assert.True(start._initialCooldownObject.activeSelf);

        Engine.Run(3.1f);
        Assert.True(start._readyCooldownObject.activeSelf);
        Assert.False(start._initialCooldownObject.activeSelf);
        Engine.Run(1);
        Assert.True(start._setCooldownObject.activeSelf);
        Assert.False(start._readyCooldownObject.activeSelf);
        Engine.Run(1);
        Assert.True(start._goCooldownObject.activeSelf);
        Assert.Equal(before, player.transform.position);
        Assert.False(Find<SurvivalTimer>().isCounting);

        Engine.Run(1);
        Assert.False(start._goCooldownObject.activeSelf);
        Assert.True(GameObject.FindWithTag("MusicPlayer").GetComponent<AudioSource>().isPlaying);
        Assert.Contains(Pucks(), p => p.GetComponent<Rigidbody2D>().velocity.magnitude > 0);
        Assert.True(Find<SurvivalTimer>().isCounting);
        Assert.NotEqual(before, player.transform.position);
        player.GetComponent<PlayerMovementScript>().HandleMovementRequest();
        Assert.NotEqual(0, Scenes.Paddle(player).GetComponent<Rigidbody2D>().angularVelocity);
    }
}
