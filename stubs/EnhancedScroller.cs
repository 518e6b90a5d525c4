// Stand-in for EnhancedScroller (EnhancedUI): a looping list of six active cells built through its delegate.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace EnhancedUI.EnhancedScroller {
    public interface IEnhancedScrollerDelegate {
        int GetNumberOfCells(EnhancedScroller scroller);
        EnhancedScrollerCellView GetCellView(EnhancedScroller scroller, int dataIndex, int cellIndex);
    }

    public class EnhancedScrollerCellView : MonoBehaviour {
        public virtual void RefreshCellView() { }
    }

    public class EnhancedScroller : MonoBehaviour {
        public IEnhancedScrollerDelegate Delegate;
        public List<EnhancedScrollerCellView> activeCellViews = new List<EnhancedScrollerCellView>();
        public event Action<int> DragEndEvent;
        int current;

        public void ReloadData() {
            JumpToDataIndex(current);
        }

        public void RefreshActive() {
            foreach (EnhancedScrollerCellView cell in activeCellViews) {
                if (cell != null) cell.RefreshCellView();
            }
        }

        /// <summary>
        /// In this stub a jump destroys every active cell and asks the delegate for six new ones
        /// around the index, wrapping past either end; with 10 cells and index 12 they show data 9,
        /// 0, 1, 2, 3, 4. The library's scroller recycles its cell views instead.
        /// </summary>
        public void JumpToDataIndex(int dataIndex) {
            foreach (EnhancedScrollerCellView cell in activeCellViews) {
                if (cell != null) Destroy(cell.gameObject);
            }
            activeCellViews.Clear();
            int count = Delegate == null ? 0 : Delegate.GetNumberOfCells(this);
            if (count <= 0) return;
            current = (dataIndex % count + count) % count;
            for (int i = 0; i < 6; i++) {
                int data = ((current + i - 3) % count + count) % count;
                EnhancedScrollerCellView cell = Delegate.GetCellView(this, data, i);
                if (cell == null) continue;
                activeCellViews.Add(cell);
            }
        }

        public void DragTo(int dataIndex) {
            JumpToDataIndex(dataIndex);
            if (activeCellViews.Count > 0 && DragEndEvent != null) DragEndEvent(current);
        }

        public EnhancedScrollerCellView GetCellView(EnhancedScrollerCellView cellPrefab) {
            EnhancedScrollerCellView cell = Instantiate(cellPrefab);
            cell.transform.SetParent(transform, false);
            cell.gameObject.SetActive(true);
            return cell;
        }
    }
}
