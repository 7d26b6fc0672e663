/*
 * One grid row holding two image cells and a column width.
 */
namespace AlraFen.Models
{
    public class PhotoListGridModel
    {
        public ImageCellModel ColumnOneImageCell { get; set; }
        public ImageCellModel ColumnTwoImageCell { get; set; }
        public double ColumWidth { get; set; }
    }
}
