/// <summary>
/// Three view types numbered 0 to 2 by declaration order.
/// </summary>
public enum TapjoyViewType{
		OFFERWALL,
		FULL_SCREEN_AD,
		VIDEO_AD
	}
