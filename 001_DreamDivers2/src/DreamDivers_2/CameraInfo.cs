using Microsoft.Xna.Framework;

namespace DreamDivers_2
{
	/// <summary>
	/// Immutable camera info
	/// </summary>
	public struct CameraInfo
	{
		/// <summary>
		/// viePort dans le repère complet (return de viewport.bounds normalement)
		/// </summary>
		public readonly Rectangle Viewport;
		/// <summary>
		/// Ratio
		/// </summary>
		public readonly float ZoomFactor;
		// sugar
		public Vector2 center;
		/// <summary>
		/// The center uses integer division, so an odd width or height rounds down by half a pixel.
		/// </summary>
		public CameraInfo(Rectangle viewPort, float zoomFactor)
		{
			this.Viewport = viewPort;
			this.ZoomFactor = zoomFactor;
			this.center = new Vector2(viewPort.X + viewPort.Width / 2, viewPort.Y + viewPort.Height / 2);
		}

	}
}
