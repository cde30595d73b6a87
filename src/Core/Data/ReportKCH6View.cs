namespace IS.DaldeNia.Core.Data
{
    /// <summary>
    /// Ячейка формы КоАП-6 (строка, графа, значение) и строка функции fnReportKCH6Sub (Count, Sum)
    /// </summary>
    public class ReportKCH6View
    {
        public int Row { get; set; }
        public int Column { get; set; }
        public decimal Value { get; set; }
        public long Count { get; set; }
        public decimal Sum { get; set; }

        public ReportKCH6View() { }

        public ReportKCH6View(int row, int column, decimal value)
        {
            Row = row;
            Column = column;
            Value = value;
        }
    }
}
