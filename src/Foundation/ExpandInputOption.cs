/*
 * Holds the data for a feedback drawer: master object, two optional extras, button labels and an
 * edit flag.
 */
namespace Oblalix.Web.Foundation;

public class ExpandInputOption<T, T1, T2> : IFeedbackDrawerOption
    where T : class
{
    public string OkText { get; set; } = "确定";

    public string CancelText { get; set; } = "取消";

    public bool IsEdit { get; set; }

    public T MasterData { get; set; }

    public T1? ExtraData1 { get; set; }

    public T2? ExtraData2 { get; set; }
}

/// <summary>
/// Shorthand where both extras share the master's type.
/// </summary>
public class ExpandInputOption<T> : ExpandInputOption<T, T, T>
    where T : class
{
}

public class ExpandInputOption<T, T1> : ExpandInputOption<T, T1, T1>
    where T : class
{
}
