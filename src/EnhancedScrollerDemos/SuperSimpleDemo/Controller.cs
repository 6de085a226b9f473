/*
 * Feeds the List scene's scroller. Start makes one Data per grid row, with its index as text, then
 * registers itself as the delegate and reloads. The scroller then asks back for the row count, a
 * fixed height per cell, and a cell view copied from the prefab and filled by SetData.
 */
using System.Collections.Generic;
using UnityEngine;
using EnhancedUI.EnhancedScroller;

namespace EnhancedScrollerDemos.SuperSimpleDemo
{
    /// <summary>
    /// Starts the List scene: one Data per grid row, each handed to a cell view by the scroller.
    /// </summary>
    public class Controller : MonoBehaviour, IEnhancedScrollerDelegate
    {
        private List<Data> _data;
        public EnhancedScroller scroller;
        public CellView cellViewPrefab;
        public float cellViewHeight;

        private void Start()
        {
            _data = new List<Data>();
            int rows = GlobalValues.totalRows();
            for (int i = 0; i < rows; i++)
            {
                _data.Add(new Data() { someText = i.ToString() });
            }
            // The delegate must be set before ReloadData, which calls back through it for every
            // cell.
            scroller.Delegate = this;
            scroller.ReloadData();
        }

        public int GetNumberOfCells(EnhancedScroller scroller)
        {
            return _data.Count;
        }

        public float GetCellViewSize(EnhancedScroller scroller, int dataIndex)
        {
            return cellViewHeight;
        }

        public EnhancedScrollerCellView GetCellView(EnhancedScroller scroller, int dataIndex, int cellIndex)
        {
            CellView cellView = scroller.GetCellView(cellViewPrefab) as CellView;
            cellView.SetData(_data[dataIndex]);
            return cellView;
        }
    }
}
