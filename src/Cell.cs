using UnityEngine;

/// <summary>
/// A place on the tower for one turret: row (storey), col (1 or 2) and side (-1 left, +1 right;
/// its turret faces that way: twr.scaleX = side). cannon is the turret built here (empty until
/// then). Clicking a cell with a turret selects it in the upgrade menu; clicking a free one of the
/// tower's storeys chooses it for the next build.
/// </summary>
public class Cell : MonoBehaviour {

	public int row;
	public int col;
	public int side;
	public Cannon cannon;
	
	void OnMouseUpAsButton () {
		Level level = transform.parent.GetComponent<Level>();
		if (cannon) {
			level.bottomMenuUpgr.select(cannon);
		} else if (row <= level.storeys) {
			level.bottomMenu.chosenCell = this;
			level.bottomMenuUpgr.hideAll();
		}
	}
}
