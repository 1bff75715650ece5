/*
 * Checks bullet hits and the screen manager's change event inside a booted match. Fired puts a
 * pooled bullet into the state its weapon leaves it in when it shoots. Each hit test then moves
 * the bullet a unit above its target and runs 0.05 s so the collision resolves.
 */
using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	public class HitsAndScreensTests
	{
		/// <summary>A bullet of the weapon's pool as its weapon fires it.</summary>
		static Bullet Fired(Bullet shot)
		{
			shot.gameObject.SetActive(true);
			// The running flag marks a live shot, and the tests read a false value as the bullet
			// having stopped on a hit.
			shot.running = true;
			return shot;
		}

		[Fact]
		public void APlayersBulletDamagesTheEnemyItTouchesAndStops()
		{
			Harness.BootMatch();
			Harness.StartMatch();
			Enemy enemy = MatchTests.FirstActiveEnemy();
			float life = enemy.currentLife;
			Bullet shot = Fired(CharControlller.instance.GetComponentInChildren<Weapon_Char>().mBullets.Last());
			shot.transform.position = enemy.transform.position + Vector3.up;
			EngineHost.Run(0.05f);
			Assert.False(shot.running);
			Assert.Equal(life - shot.damage, enemy.currentLife);
		}

		[Fact]
		public void AnEnemysBulletHurtsTheHeroAndNotAnEnemy()
		{
			Harness.BootMatch();
			Harness.StartMatch();
			Enemy enemy = MatchTests.FirstActiveEnemy();
			GameObject shooter = PoolEnemies.instance.PoolEnemy("Enemi_shoot");
			shooter.transform.position = new Vector3(15f, 0f, 15f);
			shooter.SetActive(true);
			EngineHost.Step();
			Bullet shot = Fired(shooter.GetComponentInChildren<Weapon_01>().mBullets.Last());
			float life = enemy.currentLife;
			shot.transform.position = enemy.transform.position + Vector3.up;
			EngineHost.Run(0.05f);
			// An enemy's bullet passes through another enemy without stopping or doing damage.
			Assert.True(shot.running);
			Assert.Equal(life, enemy.currentLife);

			shot.transform.position = CharControlller.instance.transform.position + Vector3.up;
			EngineHost.Run(0.05f);
			Assert.False(shot.running);
			Assert.Equal(1f, CharControlller.instance.damage);
		}

		[Fact]
		public void EachScreenChangeRunsTheHandlersAddedForItOnce()
		{
			Harness.BootMatch();
			ViewPresenterManageScreens screens = ViewPresenterManageScreens.instance;
			int first = 0, second = 0;
			screens.ShowScreen(2, false);
			screens.opaqueFinished += (sender, args) => first++;
			EngineHost.Run(0.2f);
			screens.ShowScreen(0, true);
			screens.opaqueFinished += (sender, args) => second++;
			EngineHost.Run(0.2f);
			// Each handler runs once, for the change it was added during, and is not run again on
			// the next change.
			Assert.Equal(1, first);
			Assert.Equal(1, second);
		}
	}
}
