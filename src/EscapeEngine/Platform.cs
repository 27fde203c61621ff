/*
 * Fixes the target platform at compile time as Android.
 */
using System.Xml.Serialization;

namespace EscapeEngine
{
	public class Platform
	{
		public const Platforms CurrentPlatform = Platforms.Android;
	}
}
