namespace tk2dRuntime
{
	/// <summary>
	/// Implemented by objects that can be rebuilt when a sprite collection changes.
	/// </summary>
	public interface ISpriteCollectionForceBuild
	{
		/// <summary>
		/// Determines whether the specified spriteCollection is used.
		/// </summary>
		/// <returns>
		/// <c>true</c> if the specified spriteCollection is used; otherwise, <c>false</c>.
		/// </returns>
		/// <param name='spriteCollection'>
		/// The sprite collection.
		/// </param>
		bool UsesSpriteCollection(tk2dSpriteCollectionData spriteCollection);
		
		/// <summary>
		/// Forces the build.
		/// </summary>
		void ForceBuild();
	}
}
