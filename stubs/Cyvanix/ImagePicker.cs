// Stand-in for the SDK's native image picker (saving an image to the device's camera roll or
// gallery). No device here: nothing is saved.
using UnityEngine;

namespace Cyvanix.AppSteroid.Util
{
	public class ImagePicker
	{
		public static void SaveImageData(MonoBehaviour mono, byte[] data, string fileName)
		{
		}
	}
}
