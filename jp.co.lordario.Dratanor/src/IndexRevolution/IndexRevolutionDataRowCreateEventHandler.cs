using System;

namespace jp.co.lordario.Dratanor.IndexRevolution
{
    /// <summary>
    /// Delegate declaration
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="row"></param>
    public delegate void IndexRevolutionDataRowCreateEventHandler(object sender, IndexRevolutionDataSet.ExtractedDataRow row);
}
