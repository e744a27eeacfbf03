// Stand-in for the Bead ad SDK: shows nothing.
public class UnityBeadSDK
{
	public void initializeBead480AD(string _id) { }
	public void show480AD() { }
}
