/*
 * Holds an orthographic size and a target height; Explicit takes both values from the caller,
 * while ForTk2dCamera fixes them at 0.5 and 1.
 */
namespace tk2dRuntime
{
	public class SpriteCollectionSize
	{
		public float orthoSize;
		public float targetHeight;
		
		protected SpriteCollectionSize(float orthoSize, float targetHeight) {
			this.orthoSize = orthoSize;
			this.targetHeight = targetHeight;
		}
		
		public static SpriteCollectionSize Explicit(float orthoSize, float targetHeight) {
			return new SpriteCollectionSize(orthoSize, targetHeight);
		}
		
		public static SpriteCollectionSize ForTk2dCamera() {
			return new SpriteCollectionSize(1.0f / 2.0f, 1.0f);
		}
	}
}
