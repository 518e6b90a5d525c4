/*
 * Paint list of the current car, jumping to the paint index Garage.single reports.
 */
using System.Collections.Generic;
using GameDataEditor;

public class PaintItemControl : CarItemControl {
    protected override List<GDEItemData> GetList(GDECarData car) {
        return car.paint_list;
    }

    protected override int GetNowIndex() {
        return Garage.single.GetNowPaintNumber();
    }
}
