using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Base of the four turrets. BottomMenu puts the turret object (with a child "twr" holding the
/// turret's exSprite and MovieClip) under a Cell, adds the turret's class, then calls
/// initializeData and initialize. While the level is in GAME, Update aims (updateRotation) and
/// fires (shoot) at the row's rate, counting shells and reloading when they run out.
/// Row of a level (getUpgradeParams): [1] price, [2] damage "min-max", [3] ms between shots,
/// [4] shells, [5] reload ms, [6] range.
/// </summary>
public class Cannon : MonoBehaviour {

	public ArrayList upgr1;
	public ArrayList upgr2;
	public ArrayList upgr3_1;
	public ArrayList upgr3_2;
	public ArrayList upgr4_1;
	public ArrayList upgr4_2;
	
	public Hashtable modifers1;
	public Hashtable modifers2;
	public Hashtable modifers3_1;
	public Hashtable modifers3_2;
	public Hashtable modifers4_1;
	public Hashtable modifers4_2;
	// the table of upgradeInd
	public Hashtable modifers;
	
	// 1 machine gun, 2 heavy cannon, 3 saw launcher, 4 lightning coil
	public int type;
	public List<int> xOffsets;
	public Level level;
	// money spent on the turret: its price and its upgrades
	public int totalMoney;
	// 0 level 1, 1 level 2, 2 level 3-1, 3 level 3-2, 4 level 4-1, 5 level 4-2
	public int upgradeInd;
	public Enemy curEnemy;
	// 0 idle (ready to fire), 1 reloading
	public int state;
	public Cell cell;
	public MovieClip twr;
	// degrees per second
	public float rotationSpeed;
	public float targetAngle;
	public float minAng;
	public float maxAng;
	public bool isCrit;
	public int shells;
	
	// the turret's angle in its facing frame, degrees
	private float angle;
	// seconds since the last shot or since the reload began
	private float shotTime;
	
	private static string[] codes = { "", "MG", "HG", "SG", "EG" };
	private static string[] keys = { "1", "2", "3-1", "3-2", "4-1", "4-2" };
	
	public virtual void initializeData() {
	}
	
	public virtual void initialize(Level level) {
		this.level = level;
		cell = transform.parent.GetComponent<Cell>();
		twr = transform.FindChild("twr").GetComponent<MovieClip>();
		twr.scaleX = cell.side;
		rotationSpeed = 120;
		minAng = -60;
		maxAng = 60;
		setUpgradeInd(0);
	}
	
	/// <summary>
	/// Moves the turret to the level of index ind: its row and modifer table, a full load of shells.
	/// </summary>
	public void setUpgradeInd(int ind) {
		upgradeInd = ind;
		modifers = new Hashtable[] { modifers1, modifers2, modifers3_1, modifers3_2, modifers4_1, modifers4_2 }[ind];
		shells = getShells();
		state = 0;
	}
	
	public ArrayList getUpgradeParams(int i) {
		return new ArrayList[] { upgr1, upgr2, upgr3_1, upgr3_2, upgr4_1, upgr4_2 }[i];
	}
	
	public virtual void Update () {
		if (level.state != GameState.GAME)
			return;
		updateRotation();
		// a turret that does not track (the heavy cannon in column 1, its target angle kept at 0)
		// still fires straight ahead; one that dropped its enemy out of its angles does not
		if (!curEnemy && targetAngle == 0)
			findEnemy();
		shotTime += Time.deltaTime;
		ArrayList row = getUpgradeParams(upgradeInd);
		if (state == 1) {
			// "reload" (auto reload) and the tower's "speed" shorten the reload
			if (shotTime * 1000 >= (int)row[5] * (1 - getUpgrParam("reload") / 10) * (1 - Upgrades.getUpgr("TOWER", "speed"))) {
				shells = getShells();
				state = 0;
			}
		} else if (curEnemy && Mathf.Abs(targetAngle - angle) < 5 && shotTime * 1000 >= (int)row[3] * (1 + getUpgrParam("speed"))) {
			shoot();
			shells--;
			shotTime = 0;
			if (shells <= 0)
				state = 1;
		}
	}
	
	protected virtual void shoot() {
	}
	
	/// <summary>
	/// Keeps its enemy while it lives, else takes the nearest one in range; turns toward its target
	/// point and drops it when that lies outside minAng..maxAng. With no enemy it turns back to 0.
	/// </summary>
	protected virtual void updateRotation() {
		if (!curEnemy || !curEnemy.alive) {
			curEnemy = null;
			findEnemy();
		}
		if (curEnemy != null) {
			rotateToPoint(curEnemy.target.position.x, curEnemy.target.position.y, rotationSpeed);
			if (targetAngle < minAng || targetAngle > maxAng) {
				curEnemy = null;
			}
		} else {
			rotateToZero();
		}
	}
	
	/// <summary>
	/// curEnemy becomes the living enemy on the turret's side nearest to the tower within range.
	/// </summary>
	protected void findEnemy() {
		float range = (int)getUpgradeParams(upgradeInd)[6] + getUpgrParam("dist");
		foreach (Enemy enemy in level.enemies) {
			if (enemy.alive && enemy.side == cell.side && Mathf.Abs(enemy.levelX) <= range
				&& (!curEnemy || Mathf.Abs(enemy.levelX) < Mathf.Abs(curEnemy.levelX))) {
				curEnemy = enemy;
			}
		}
	}
	
	/// <summary>
	/// targetAngle becomes the angle (degrees) from twr to the point, x mirrored by twr.scaleX so
	/// that 0 is straight ahead and positive is up; the turret turns toward it by speed per second.
	/// </summary>
	protected void rotateToPoint(float x, float y, float speed) {
		Vector3 p = twr.transform.position;
		targetAngle = Mathf.Atan2(y - p.y, (x - p.x) * twr.scaleX) * Mathf.Rad2Deg;
		turnTo(targetAngle, speed);
	}
	
	protected void rotateToZero() {
		targetAngle = 0;
		turnTo(0, rotationSpeed);
	}
	
	private void turnTo(float ang, float speed) {
		float step = speed * Time.deltaTime;
		angle += Mathf.Clamp(ang - angle, -step, step);
		twr.transform.rotation = Quaternion.Euler(0, 0, angle * twr.scaleX);
	}
	
	public Vector3 getBulletPos() {
		return twr.transform.position + new Vector3(xOffsets[upgradeInd] * twr.scaleX, 0, 0);
	}
	
	/// <summary>
	/// A random damage within the row's "min-max", raised by the "damage" bonus; a critical hit
	/// (chance: the "critical" bonus) sets isCrit and doubles it.
	/// </summary>
	public int getDamage() {
		string[] minMax = getUpgradeParams(upgradeInd)[2].ToString().Split('-');
		float damage = Random.Range(int.Parse(minMax[0]), int.Parse(minMax[1]) + 1) * (1 + getUpgrParam("damage"));
		isCrit = Random.Range(0f, 1f) < getUpgrParam("critical");
		if (isCrit)
			damage *= 2;
		return (int)damage;
	}
	
	/// <summary>
	/// The bought bonus name for this turret's kind and level, e.g. "EG 3-2".
	/// </summary>
	public float getUpgrParam(string name) {
		return Upgrades.getUpgr(codes[type] + " " + keys[upgradeInd], name);
	}
	
	private int getShells() {
		return (int)getUpgradeParams(upgradeInd)[4] + (int)getUpgrParam("bullets");
	}
}
