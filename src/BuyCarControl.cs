/*
 * Feeds the garage's car scroller with one cell per entry of Garage.single.cars, each named by
 * that entry's Key. JumpTo and freshData make this the scroller's delegate before scrolling or
 * reloading, so the scroller asks this control for counts and cells.
 */
using UnityEngine;
using EnhancedUI.EnhancedScroller;

public class BuyCarControl : MonoBehaviour, IEnhancedScrollerDelegate {
    public EnhancedScroller scroller;
    public EnhancedScrollerCellView cellPrefab;

    public int GetNumberOfCells(EnhancedScroller scroller) {
        return Garage.single.cars.Count;
    }

    public EnhancedScrollerCellView GetCellView(EnhancedScroller scroller, int dataIndex, int cellIndex) {
        EnhancedScrollerCellView cell = scroller.GetCellView(cellPrefab);
        cell.name = Garage.single.cars[dataIndex].Key;
        return cell;
    }

    public void JumpTo(int i) {
        scroller.Delegate = this;
        scroller.JumpToDataIndex(i);
    }

    public void freshData() {
        scroller.Delegate = this;
        scroller.ReloadData();
    }
}
