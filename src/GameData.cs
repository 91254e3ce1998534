/// <summary>
/// Prices and stat tables. Upgrade costs are indexed by the current level; the last entry is
/// never charged and shows as "Max". Stats are [vehicle][level], within the garage's bar scales
/// (speed 200, brake 20, fuel and acceleration 10).
/// </summary>
public static class GameData {
	public static int[] price = { 0, 3000, 8000 };

	public static int[] maxspeed = { 500, 1000, 2000, 0 };
	public static int[] brake = { 400, 800, 1600, 0 };
	public static int[] fuel = { 300, 700, 1500, 0 };
	public static int[] acc = { 500, 1200, 2500, 0 };

	public static float[][] carSpeed = {
		new float[] { 120, 135, 150, 165 },
		new float[] { 140, 155, 170, 185 },
		new float[] { 160, 172, 185, 200 }
	};
	public static float[][] carBrake = {
		new float[] { 8, 10, 12, 14 },
		new float[] { 10, 12, 14, 16 },
		new float[] { 12, 14, 17, 20 }
	};
	public static float[][] carFuel = {
		new float[] { 4, 5, 6, 7 },
		new float[] { 5, 6, 7, 8 },
		new float[] { 6, 7, 8, 10 }
	};
	public static float[][] carAcc = {
		new float[] { 5, 6, 7, 8 },
		new float[] { 6, 7, 8, 9 },
		new float[] { 7, 8, 9, 10 }
	};
}
