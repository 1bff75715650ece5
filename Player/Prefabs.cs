// The prefabs a match loads from Resources: the enemy kinds, the loot, the floating points label and the floor tiles' environment.
using UnityEngine;

namespace Player
{
	public static class Prefabs
	{
		/// <summary>An enemy on layer 9: collider, body, renderer and its life; Sector's difficulty adds to it.</summary>
		public static GameObject Enemy(string name, float life)
		{
			var go = new GameObject(name);
			go.layer = 9;
			go.AddComponent<BoxCollider>().size = new Vector3(2f, 4f, 2f);
			// Gravity brings it back to the floor when a blast lifts it.
			go.AddComponent<Rigidbody>();
			go.AddComponent<MeshRenderer>();
			go.AddComponent<MasterAudioID>();
			go.AddComponent<Enemy>().life = life;
			return go;
		}

		/// <summary>Falls from the sky onto free floor, then chases the hero and hurts him on contact.</summary>
		public static GameObject Zombie(string name, float life, float speed)
		{
			GameObject go = Enemy(name, life);
			go.AddComponent<RepositionY>().mCurve = AnimationCurve.EaseInOut(0f, 0f, 1f, 1f);
			go.AddComponent<MoveToChar>().speed = speed;
			return go;
		}

		/// <summary>Stops, spins and charges at the hero.</summary>
		public static GameObject Misil(string name, float life, float speed)
		{
			GameObject go = Enemy(name, life);
			go.AddComponent<MoveToCharMisil>().speed = speed;
			return go;
		}

		/// <summary>Spirals in on the hero and flies a loop for a while when it stalls; hurts on touch.</summary>
		public static GameObject Mosquito(string name, float life, float circularSpeed)
		{
			GameObject go = Enemy(name, life);
			var path = Child(go, "Path").AddComponent<SetPathWithChildren>();
			path.loop = true;
			Child(path.gameObject, "P0").transform.localPosition = new Vector3(-6f, 0f, -6f);
			Child(path.gameObject, "P1").transform.localPosition = new Vector3(6f, 0f, -6f);
			Child(path.gameObject, "P2").transform.localPosition = new Vector3(6f, 0f, 6f);
			Child(path.gameObject, "P3").transform.localPosition = new Vector3(-6f, 0f, 6f);
			MovePath move = go.AddComponent<MovePath>();
			move.speed = 8f;
			move.mPath = path;
			go.AddComponent<MoveToCharMosquito>().circularSpeed = circularSpeed;
			go.AddComponent<MosquitoToPath>();
			go.AddComponent<DamageOnTouch>();
			return go;
		}

		public static GameObject BossLife()
		{
			var go = new GameObject("PBossLife");
			go.AddComponent<BossLife>().mSlider = Child(go, "Slider").AddComponent<UISlider>();
			return go;
		}

		/// <summary>An enemy that shoots: its gun's shots are on layer 1, which enemies ignore.</summary>
		public static GameObject Shooter<T>(GameObject enemy, float cadencia, float bulletSpeed) where T : Weapon
		{
			Gun<T>(enemy, "Weapon", cadencia, bulletSpeed, 1);
			return enemy;
		}

		/// <summary>A gun on its own child, facing where its owner faces, with the one bullet the weapons clone into a pool.</summary>
		public static T Gun<T>(GameObject owner, string name, float cadencia, float bulletSpeed, int bulletLayer) where T : Weapon
		{
			GameObject go = Child(owner, name);
			T gun = go.AddComponent<T>();
			gun.cadencia = cadencia;
			gun.bulletSpeed = bulletSpeed;
			GameObject bullet = Child(go, "Bullet");
			bullet.layer = bulletLayer;
			bullet.AddComponent<SphereCollider>().isTrigger = true;
			bullet.AddComponent<MeshRenderer>();
			bullet.AddComponent<Bullet>();
			return gun;
		}

		/// <summary>A pooled pick-up: blinks and goes back to the pool after 10 s; its trigger child does the picking up.</summary>
		public static GameObject Loot<T>(string name) where T : Component
		{
			var go = new GameObject(name);
			go.AddComponent<PickUpRemove>().mRender = go.AddComponent<MeshRenderer>();
			GameObject trigger = Child(go, "Trigger");
			var sphere = trigger.AddComponent<SphereCollider>();
			sphere.isTrigger = true;
			sphere.radius = 1.5f;
			trigger.AddComponent<T>();
			return go;
		}

		public static GameObject PointsLabel()
		{
			var go = new GameObject("PointsLabel");
			PointsLabel points = go.AddComponent<PointsLabel>();
			points.mLabel = go.AddComponent<UILabel>();
			TweenScale tween = go.AddComponent<TweenScale>();
			tween.to = new Vector3(2f, 2f, 2f);
			points.mTween = tween;
			return go;
		}

		/// <summary>A floor tile's looks, children in the order the tile reads them: floor, hole (with its walls), tower, enemy.</summary>
		public static GameObject Enviro(string name)
		{
			var go = new GameObject(name);
			Part(go, "Floor");
			GameObject hole = Part(go, "Hole");
			Part(go, "Tower");
			Part(go, "Enemy");
			HuecoWall walls = hole.AddComponent<HuecoWall>();
			walls.right = Part(hole, "WallRight");
			walls.left = Part(hole, "WallLeft");
			walls.up = Part(hole, "WallUp");
			walls.down = Part(hole, "WallDown");
			return go;
		}

		static GameObject Part(GameObject parent, string name)
		{
			GameObject go = Child(parent, name);
			go.AddComponent<MeshRenderer>();
			return go;
		}

		public static GameObject Child(GameObject parent, string name)
		{
			var child = new GameObject(name);
			child.transform.parent = parent.transform;
			child.layer = parent.layer;
			return child;
		}
	}
}
