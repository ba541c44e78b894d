using UnityEngine;
using Xunit;

public class PlayerTests : GameTest
{
	[Fact]
	public void J9_DamageToZeroKillsThePlayerAndGameOverFollowsOneSecondLater()
	{
		Level l = Level.Build();
		Run(0.1f);
		PlayerHealth health = l.Player.GetComponent<PlayerHealth>();
		for (int i = 0; i < 19; i++) health.DamagePlayer();
		Assert.Equal(0.05f, l.Health.fillAmount, 4);
		Assert.True(l.Player.GetComponent<InputHandler>().enabled);

		health.DamagePlayer();
		Assert.False(l.Player.GetComponent<InputHandler>().enabled);
		Assert.False(l.Player.GetComponent<StateManager>().enabled);
		Assert.False(l.Player.GetComponent<WeaponManager>().enabled);
		Assert.Equal("Untagged", l.Player.tag);
		Assert.Equal(0, l.Player.layer);
		Assert.True(l.Animator.GetCurrentAnimatorStateInfo(0).IsName("Death"));
		Run(0.9f);
		Assert.False(l.GameOverPanel.activeSelf);
		Run(0.2f);
		Assert.True(l.GameOverPanel.activeSelf);
		Assert.Equal(0, AudioListener.volume);
	}
}
