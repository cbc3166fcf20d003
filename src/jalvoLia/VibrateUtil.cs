/*
 * Triggers light, medium or heavy haptic pulses through VibrateAndroid, with each strength
 * throttled separately. Nothing fires until SetIsVibrate(true), and nothing fires in the editor.
 */
using System.Collections.Generic;
using UnityEngine;

namespace jalvoLia{
	class VibrateUtil{
		private static float _interval=0.05f;
		private static bool vibrateOn=false;
		private static List<float> _time=new List<float>(){
			0,0,0
		};

		public VibrateUtil (){}

		/// <summary>
		/// 设置震动时间间隔
		/// </summary>
		/// <param name="i">震动类型</param>
		/// <returns>true为满足</returns>
		private static bool IsCan(int i){
			if(!vibrateOn)return false;
			if(Application.isEditor)
				return false;
			
			// Each strength keeps its last firing time in _time (0 light, 1 medium, 2 heavy),
			// which is updated only when a pulse passes. Pulses at 1.00 and 1.03 s: the second is
			// blocked; one at 1.06 s passes.
			bool canVibrate = Time.time - _time[i] >= _interval;
			if (canVibrate) {
				_time[i] = Time.time;
			}
			return canVibrate;
		}
		public static void SetIsVibrate(bool isOn){
			vibrateOn=isOn;
		}
		public static void Light(){
			
			if(IsCan(0))
				VibrateAndroid.Haptic (VibrateTypes.LightImpact);
			
		}

		public static void Medium(){
			if(IsCan(1))
				VibrateAndroid.Haptic (VibrateTypes.MediumImpact);
		}

		public static void Heavy(){
			
			if (IsCan(2))
				VibrateAndroid.Haptic (VibrateTypes.HeavyImpact);
		}
	}
}
