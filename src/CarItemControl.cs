/*
 * Base scroller delegate for the paint and wheel lists of the garage's current car; subclasses
 * pick the list and the current index. Counts and cells are read afresh from
 * Garage.single.GetNowCar on each call.
 */
using System.Collections.Generic;
using UnityEngine;
using EnhancedUI.EnhancedScroller;
using GameDataEditor;

public abstract class CarItemControl : MonoBehaviour, IEnhancedScrollerDelegate {
    public EnhancedScroller scroller;
    public CarItemsView cellPrefab;
    /// <summary>
    /// The list last loaded into the scroller, compared by reference in FreshView.
    /// </summary>
    private List<GDEItemData> shown;

    protected abstract List<GDEItemData> GetList(GDECarData car);
    protected abstract int GetNowIndex();

    private List<GDEItemData> Items() {
        return GetList(Garage.single.GetNowCar());
    }

    public int GetNumberOfCells(EnhancedScroller scroller) {
        return Items().Count;
    }

    public EnhancedScrollerCellView GetCellView(EnhancedScroller scroller, int dataIndex, int cellIndex) {
        CarItemsView cell = scroller.GetCellView(cellPrefab) as CarItemsView;
        cell.name = Items()[dataIndex].Key;
        cell.LoadData(Items()[dataIndex]);
        return cell;
    }

    public void JumpTo(int i) {
        scroller.Delegate = this;
        shown = Items();
        scroller.JumpToDataIndex(i);
    }

    /// <summary>
    /// Jumps to the current item when asked; otherwise reloads when the current car's list is
    /// another object than the one loaded or no cells are active, and else only refreshes the
    /// visible cells.
    /// </summary>
    public void FreshView(bool jumpToNow) {
        scroller.Delegate = this;
        if (jumpToNow) {
            JumpTo(GetNowIndex());
        } else if (shown != Items() || scroller.activeCellViews.Count == 0) {
            shown = Items();
            scroller.ReloadData();
        } else {
            scroller.RefreshActive();
        }
    }
}
