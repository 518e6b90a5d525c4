/*
 * Applies a car's current paint and wheel choices to its materials and wheel changers. carData
 * loads the record named CarName on first use. It reads from the garage's car set when a garage
 * exists, otherwise from the data manager if a body or wheel material is assigned. The refresh
 * runs on Awake and again whenever the FreashPartyBusSurface notification is posted. Context-menu
 * helpers turn the front and back wheel transforms into PartyBusWheelChanger setups.
 */
using UnityEngine;
using GameDataEditor;

public class PartyBus : MonoBehaviour {

	public Material body;
	public Texture bodyTexture;
	public bool useBodyTex = true;
	public Material wheel;
	public Texture wheelTexture;

    public Transform frontWheel;
    public Transform backWheel;
    public PartyBusWheelChanger[] wheelChangers;

	public GameObject driver;
	public Garage garage;
	public GDECarData _cardata;

	public GDECarData carData
    {
        get{
            // Falls back to the shared Garage.single when no garage is assigned.
            if (garage == null) garage = Garage.single;
            if (_cardata.IsNullOrEmpty() && string.IsNullOrEmpty(CarName) == false)
            {
                if (garage != null)
                {
                    _cardata = garage.cars.TryGetCustom<GDECarData>(CarName);
                }
                else if(body!=null || wheel!=null)
                {
                    GDEDataExtensions.TryGetCustom<GDECarData>(CarName, out _cardata);
                }
            }
            return _cardata;
        }
    }

	public string CarName = "car1";


	/// <summary>
	/// {0} takes the resource name, so "01" loads "CarTex/01".
	/// </summary>
	private static string texResourcePath = "CarTex/{0}";
	private static string texPropertyName = "_MainTex";
    private static string colorPropertyName = "_Color";


    [ContextMenu("GetWheelChange")]
    public void GetWheelChange()
    {
        wheelChangers = gameObject.GetComponentsInChildren<PartyBusWheelChanger>();
    }




    [ContextMenu("ChangeToWheelChange")]
    public void  ChangeToWheelChange()
    {
        ChangeToNewType(frontWheel);
        ChangeToNewType(backWheel);
        GetWheelChange();
    }

    static void ChangeToNewType(Transform wheel)
    {
        PartyBusWheelChanger wheelChanger = wheel.GetComponent<PartyBusWheelChanger>();
        if (wheelChanger == null)
        {
            wheelChanger = wheel.gameObject.AddComponent<PartyBusWheelChanger>();
        }

        // New changers start with wheel resource "01"; the head name depends on whether the
        // transform name contains "front".
        wheelChanger.wheelData = new GDEItemData();
        wheelChanger.wheelData.resouce = "01";

        if (wheel.name.Contains("front"))
        {
            wheelChanger.wheelHeadName = "wheel_front_";
        }
        else
        {
            wheelChanger.wheelHeadName = "wheel_back_";
        }
        // This renames the wheel's GameObject, for example to "wheel_front_Root".
        wheelChanger.name = wheelChanger.wheelHeadName + "Root";

        wheelChanger.UpdateWheelItem();
    }

	void Awake (){
		FreashPartyBusSurface ();
		// Also subscribes this object to the notification of the same name.
		NotificationCenter.DefaultCenter.AddObserver (this, "FreashPartyBusSurface");
	}
	
	#region msg
	public void FreashPartyBusSurface()
	{
		if (carData == null)
			return;
		FreshPaint (carData.nowpaint);
		FreshWheel (carData.nowwheel);
	}
	#endregion

	void FreshWheel(GDEItemData wheelData)
	{
		if (wheel != null) {
			// Skips reloading when the loaded texture's name already matches the resource name,
			// which is the last segment of the load path.
			if (wheelTexture == null || wheelTexture.name != wheelData.resouce) {
				wheelTexture = (Texture)Resources.Load (string.Format (texResourcePath, wheelData.resouce));
                wheel.SetTexture(texPropertyName, wheelTexture);
			}
		}
        // Requires wheelChangers to be assigned, by GetWheelChange or in the inspector. Every
        // changer receives the same wheel data.
        for (int i = 0; i < wheelChangers.Length; i ++)
        {
            wheelChangers[i].UpdateWheel(wheelData);
        }
	}

	void FreshPaint(GDEItemData paintData)
	{
		
		if (body != null) {
			// In color mode (useBodyTex false) the paint color is applied on every refresh; in
			// texture mode the texture reloads only when its name changes.
			if (!useBodyTex || bodyTexture == null || bodyTexture.name != paintData.resouce) {
				if (useBodyTex) {
					bodyTexture = (Texture)Resources.Load (string.Format (texResourcePath, paintData.resouce));
					body.SetTexture (texPropertyName, bodyTexture);
				} else {
					body.SetColor (colorPropertyName, paintData.paintcolor);
				}
			}
		}
	}
}
