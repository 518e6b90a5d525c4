/*
 * A scroller cell whose refresh reloads its item data unless that data is null or keyless.
 */
using GameDataEditor;

public class CarItemsView : ItemBuyButton {
    public GDEItemData _data {
        get { return data; }
    }

    public override void RefreshCellView() {
        if (!data.IsNullOrEmpty()) {
            LoadData(data);
        }
    }
}
