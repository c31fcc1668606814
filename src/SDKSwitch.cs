using UnityEngine;

/// <summary>
/// Plain class with a static instance, so it needs no GameObject and lasts across scene loads.
/// </summary>
public class SDKSwitch {
	private static SDKSwitch m_instance;

	//The Display Type of the Packgage=GiftPackgePopStyle
	public int GiftPackgePopStyle;

	/**The Display style of Semi-Gift Packge
	HideGiftPackgePrice	0:Hide
	1:Display*/
	public int HideGiftPackgePrice;
	/**GiftPackgeIsShowBuy
	0:Hide "BUY"
	1:Display "BUY"*/
	public int GiftPackgeIsShowBuy;
	/**GiftPackgeNoticed
	/0:Not prompt
	1:Prompt Diamond positioning
	2:Prompt in case of insufficient diamonds
	*/
	public int GiftPackgeNoticed;
	/**GiftPackgeShowFinger
	0:Not Display Finger
	1:Display Finger
	*/
	public int GiftPackgeShowFinger;


	/**Controls the multiples of the fold point of the central packet and the level of the packet popped up
	*When the point multiples of the right gain of the space packet is reached, it is allowed to pop up the center package
	*/
	public int PopPointRate;
	
	//Control the amount of money for the packets and the levels of the pop-up packets
	//When the pop-up amount of the right gain space packet is reached, it is allowed to pop up the center package
	public int PopMoneyAmount;

	/**Confirmation window style for switch
	*0:Default pop-up confirmation window
	*1:Ads mode
	*/
	public int ConfirmationWindowStyle;

	public int InGamePop;

	public int Version;


	/**IsShowDiamonds
	*0:Hide diamonds
	*1:Display diamonds
    */
	public int IsShowDiamonds;

	/// <summary>
	/// Created on first access. A fresh instance has 0 in every field, so each switch reads as its
	/// 0 option until it is set.
	/// </summary>
	public static SDKSwitch Instance{
		get{
			if(m_instance==null)
			{
				//使用默认的		
	           	m_instance = new SDKSwitch();
			}
			return m_instance;
		}
		
	}
	
}
