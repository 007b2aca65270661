namespace TTNumberssLibrary{
	using System;

	/// <summary>
	/// Сервисный модуль, выполняющий расчеты с числами
	/// </summary>
	internal static class TTNumbers{

		/// <summary>
		/// Возвращает угол в интервале [0; 360)
		/// </summary>
		/// <param name="angle"></param>
		/// <returns></returns>
		public static double CyclingAngleCorrection(double angle){
			if (angle>=0){
				angle = angle % 360;
			} else {
				// The C# % keeps the sign of the dividend, so negative angles are handled
				// separately. For example, -90 becomes 360 - 90 = 270.
				angle = 360 - (Math.Abs(angle) % 360);
				// An exact multiple such as -360 gives 360 - 0 = 360, which is folded back to 0.
				if (angle >= 360){
					angle = 0;
				}
			}
			return angle;
		}


		/// <summary>
		/// Возвращает текущее время в секундах
		/// </summary>
		/// <returns></returns>
		public static double GetNowInSeconds(){
			// This is local time from midnight in the range [0, 86400). It resets at midnight and
			// shifts when the clock changes.
			DateTime dd = DateTime.Now;			
			return 
                dd.Hour     * 3600D + 
				dd.Minute   * 60D + 
                dd.Second   + 
				dd.Millisecond  / 1000D;
		}
		

	}
}
