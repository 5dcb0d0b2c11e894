using UnityEngine;

/// <summary>
/// Use this static class to calibrate your accelerometer.
/// This is useful for example if you want to use the accelerometer to control
/// a first person shooter. Have the player hold his iPhone in a comfortable position
/// and set this comfortable position as the calibration.
/// </summary>
public class AccelerometerCalibration {
	
	/// <summary>
	/// Identity until calibrated, so FixAcceleration returns its input unchanged.
	/// </summary>
	static Quaternion calibrationQuaternion = Quaternion.identity;
	
	/// <summary>
	/// Calibrates the accelerometer with respect to the current iPhone acceleration.
	/// The current acceleration will be assumed as being the vector straight
	/// in front of the player, i.e. in the direction of the positive z axis.
	/// </summary>
	public static void CalibrateAccelerometer() {
		Vector3 accel = iPhoneInput.acceleration;
		Quaternion rotateQuaternion = Quaternion.FromToRotation(new Vector3(0.0f, 0.0f, -1.0f), accel);
		// The inverse rotates the reading taken now back onto (0, 0, -1), so holding the device in
		// this pose later reports that vector.
		calibrationQuaternion = Quaternion.Inverse(rotateQuaternion);
	}
	
	/// <summary>
	/// Returns the acceleration fixed with respect to the calibration done earlier.
	/// If you didn't calibrate, this returns the same as Input.acceleration.
	/// </summary>
	/// <returns>
	/// The fixed acceleration.
	/// </returns>
	/// <param name='acceleration'>
	/// Original acceleration from Input.acceleration
	/// </param>
	public static Vector3 FixAcceleration(Vector3 acceleration) {
		// A pure rotation, so the vector's length is kept.
		return calibrationQuaternion * acceleration;
	}
}
