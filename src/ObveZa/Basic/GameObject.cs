namespace ObveZa.Basic
{
	/// <summary>
	/// Provide basic Unity GameObject helpers.
	/// </summary>
	public static class GameObject
	{
		/// <summary>
		/// Destroys the object through UnityEngine.Object.Destroy.
		/// </summary>
		public static void Destroy(UnityEngine.GameObject gameObject)
		{
			UnityEngine.Object.Destroy(gameObject);
		}
	}
}
