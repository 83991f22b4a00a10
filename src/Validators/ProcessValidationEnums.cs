/*
 * Declares six enums of validation options. Each is numbered from zero in declaration order, so
 * Base, System, AllPropertyThen, AllNull, Key and Same are the zero values and the defaults for
 * uninitialised fields of those types.
 */
namespace VALRELIO.Workflow.Process.Validators
{
    public  enum MustLengthType
    {
        Base,
        InputFlow,
        OutputFlow
    }

    public enum ProcessValidationType
    {
        System,
        OpenProcess,
        CloseProcess,
        AddNodeToChart,
        RemoveNodeFromChart,
        SaveProcessDialog,
        UndoServer,
        UpdateChart,
        UpdateProcessDialog
    }

    public enum SameNullOrNotNullThen
    {
        AllPropertyThen,
        FormerPropertyNullThen,
        FormerPropertyNotNullThen
    }

    public enum SameNullOrNotNullType
    {
        AllNull,
        AllNotNull,
        Mutex,
        NullOrNotNull
    }

    public enum DictionaryValidatorType
    {
        Key,
        Value,
        KeyAndValue
    }

    public enum SameValueType
    {
        Same,
        NotSame
    }
}
