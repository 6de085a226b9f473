// Stand-in for the EnhancedScroller plug-in: no scrolling and no recycling. The scroller asks its
// delegate for every cell view at once and keeps them in order under its own transform.
using UnityEngine;

namespace EnhancedUI.EnhancedScroller
{
    public interface IEnhancedScrollerDelegate
    {
        int GetNumberOfCells(EnhancedScroller scroller);

        float GetCellViewSize(EnhancedScroller scroller, int dataIndex);

        EnhancedScrollerCellView GetCellView(EnhancedScroller scroller, int dataIndex, int cellIndex);
    }

    public class EnhancedScrollerCellView : MonoBehaviour
    {
    }

    public class EnhancedScroller : MonoBehaviour
    {
        public IEnhancedScrollerDelegate Delegate;

        /// <summary>
        /// Lays the delegate's cell views out top to bottom, each as tall as the delegate says.
        /// </summary>
        public void ReloadData()
        {
            float top = 0;
            for (int i = 0; i < Delegate.GetNumberOfCells(this); i++)
            {
                EnhancedScrollerCellView cellView = Delegate.GetCellView(this, i, i);
                cellView.transform.SetParent(transform, false);
                cellView.transform.position = new Vector3(0, -top, 0);
                top += Delegate.GetCellViewSize(this, i);
            }
        }

        public EnhancedScrollerCellView GetCellView(EnhancedScrollerCellView cellPrefab)
        {
            return Instantiate(cellPrefab);
        }
    }
}
