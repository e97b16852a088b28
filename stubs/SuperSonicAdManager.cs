// Stand-in for the rewarded ads service (SuperSonicAdManager): no ad is ever available.
public class SuperSonicAdManager
{
	public static SuperSonicAdManager instance = new SuperSonicAdManager();
	public static bool superSonicAvailable = false;

	public void tryShowSupersonicButton()
	{
	}

	public void superSonicButtonTap()
	{
	}
}
