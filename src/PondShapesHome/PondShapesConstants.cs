/*
 * Game modes and the icky and olly animation states, scoped to PondShapesHome so its GameModes
 * does not clash with the global type.
 */
namespace PondShapesHome{
		/// <summary>
		/// Internal, unlike the two public state enums below.
		/// </summary>
		enum GameModes
		{
			mode_same,
			mode_similiar,
			mode_counting,
			mode_different
		}
		public enum ickyAnimStates{
			unknown,
			icky_hop,
			icky_landToWater,
			icky_lookAround,
			icky_WaterToLand,
			icky_WaterToLanded,
			icky_shakeOff,
			icky_turn,
			icky_idle1,
			icky_come,
			icky_tickle,
			icky_weap,
			icky_celebration,
			icky_crossPond
		}
		public enum ollyAnimationStates{
			unknown,
			 olly_idle1,
			 olly_still,
			 olly_jumpLandToWater,
			 olly_jumpWaterToLand,
			 olly_hop,
			 olly_celebration,
			 olly_tickle,
			 olly_wrongAnswer,
			 olly_weap,
			 olly_walk
		}
	}//namespace end
