/*
 * Supplies CarItemControl with a car's wheel list and the garage's current wheel number.
 */
using System.Collections.Generic;
using GameDataEditor;

public class WheelItemControl : CarItemControl {
    protected override List<GDEItemData> GetList(GDECarData car) {
        return car.wheel_list;
    }

    protected override int GetNowIndex() {
        return Garage.single.GetNowWheelNumber();
    }
}
