using UnityEngine;

/// <summary>
/// An enemy walking along y = 0 toward the tower at x = 0 from its side (side -1 left, +1 right).
/// The level creates it (initialize) and moves it every frame of the game (move). Within 60 of
/// the tower it stops and strikes the tower once a second. Shots aim at its child "target".
/// </summary>
public class Enemy : MonoBehaviour {

	public EnemyType type;
	public bool alive;
	// signed distance from the tower; also the enemy's transform.localPosition.x
	public float levelX;
	public Transform target;
	public int health;
	public int side;
	// the index of the wave that brought it
	public int wave;
	// seconds left standing still after an electro shock
	public float shockTime;
	// seconds left burning, losing burnDamage health a second
	public float burnTime;
	
	private Level level;
	private EnemyInfo info;
	private float speed;
	private float strikeTime;
	private float burnt;
	
	private const int burnDamage = 5;
	
	// the turret kinds by Cannon.type, as EnemyInfo's defenseFrom and weaknessFrom name them
	private static string[] cannonKinds = { "", "machinegun", "heavygun", "saw", "lightning" };
	
	public void initialize(Level level, EnemyType type, int side) {
		this.level = level;
		this.type = type;
		this.side = side;
		info = EnemiesInfo.getEnemyInfoByType(type);
		health = info.health;
		alive = true;
		speed = info.speedStr == "Slow" ? 30 : (info.speedStr == "Fast" ? 80 : 50);
		levelX = side * 700;
		transform.localPosition = new Vector3(levelX, 0, 0);
		
		GameObject t = new GameObject("target");
		t.transform.parent = transform;
		t.transform.localPosition = new Vector3(0, 20, 0);
		target = t.transform;
	}
	
	public void move(float dt) {
		if (burnTime > 0) {
			burnTime -= dt;
			burnt += burnDamage * dt;
			if (burnt >= 1) {
				takeDamage((int)burnt);
				burnt -= (int)burnt;
			}
			if (!alive)
				return;
		}
		if (shockTime > 0) {
			shockTime -= dt;
			return;
		}
		if (Mathf.Abs(levelX) > 60) {
			levelX = side * Mathf.Max(Mathf.Abs(levelX) - speed * dt, 60);
			transform.localPosition = new Vector3(levelX, 0, transform.localPosition.z);
		} else {
			strikeTime -= dt;
			if (strikeTime <= 0) {
				level.health -= Random.Range(info.minDamage, info.maxDamage + 1);
				strikeTime = 1;
			}
		}
	}
	
	/// <summary>
	/// Takes a turret's shot: half the damage from the kind the enemy is defended from, one and a
	/// half from its weakness; its armour stops a part of each hit (Light 3, Heavy 8: small shots
	/// hardly pass), less the fraction of it that the turret's "armor" bonus (negative) ignores.
	/// </summary>
	public void hit(int damage, Cannon from) {
		string kind = cannonKinds[from.type];
		if (info.defenseFrom == kind)
			damage = damage / 2;
		if (info.weaknessFrom == kind)
			damage = damage * 3 / 2;
		float armor = info.armorStr == "Heavy" ? 8 : (info.armorStr == "Light" ? 3 : 0);
		takeDamage(Mathf.Max(0, Mathf.RoundToInt(damage - armor * (1 + from.getUpgrParam("armor")))));
	}
	
	/// <summary>
	/// At 0 health the enemy dies, pays its reward and leaves the scene.
	/// </summary>
	void takeDamage(int damage) {
		health -= damage;
		Saves.curSaves.towerDamage += damage;
		if (health <= 0) {
			alive = false;
			Saves.curSaves.enemiesCount++;
			// the reward grows with the enemy's strength: 10 per health point (300 for infantry)
			level.money += (int)(info.health * 10 * (1 + Upgrades.getUpgr("TOWER", "moneyEnemy")));
			Destroy(gameObject);
		}
	}
}
