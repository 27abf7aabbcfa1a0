namespace bririlin.unity.ui {
	/// <summary>A scale and translation: x' = x * sx + tx, y' = y * sy + ty.</summary>
	public class Matrix {
		internal float sx_ = 1, sy_ = 1, tx_, ty_;

		/// <summary>Scales by sx, sy about the point px, py.</summary>
		public static Matrix Scale(float sx, float sy, int px, int py) {
			return new Matrix { sx_ = sx, sy_ = sy, tx_ = px - px * sx, ty_ = py - py * sy };
		}

		/// <summary>The matrix that applies m first and then this one.</summary>
		internal Matrix Concat(Matrix m) {
			return new Matrix { sx_ = sx_ * m.sx_, sy_ = sy_ * m.sy_, tx_ = sx_ * m.tx_ + tx_, ty_ = sy_ * m.ty_ + ty_ };
		}
	}
}
