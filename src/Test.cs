/*
 * Holds two fixed string constants: a device ID and a country code.
 */
using UnityEngine;

public class Test
{
	public const string DEVICE_ID = "123456789";
	public const string COUNTRY = "JP";
}
