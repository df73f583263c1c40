using System;
using System.Collections.Generic;
using ZalraNia.Contract;
using Oracle.Tools.Shared.Stackparser;
using Oracle.Management.Omo;
using Oracle.VsDevTools.ManagedSqlPlus;

namespace ZalraNia.Services.DataExplorer.Contracts
{
    public class UserInputParams
    {
        /// <summary>
        /// The list starts empty, so consumers can add to it without a null check.
        /// </summary>
        public UserInputParams()
        {
            inputVariables = new List<InputVariable>();
        }

        /// <summary>
        /// Unique identifier for the responding SqlEditor instance
        /// </summary>
        public string OwnerUri { get; set; }

        /// <summary>
        /// Id used for Asynchronous GetQueryRows request
        /// </summary>
        public string QueryId { get; set; }

        /// <summary>
        /// Execution id to be sent to sqlplus
        /// </summary>
        public string ExecutionId { get; set; }

        /// <summary>
        /// Variables for which user input is requested
        /// </summary>
        public List<InputVariable> inputVariables { get; set; }

        /// <summary>
        /// Query that invoked this User Input
        /// </summary>
        public string QueryString { get; internal set; }

        /// <summary>
        /// OperationName that invokes this User Input
        /// </summary>
        public OperationName OperationName { get; set; }

        /// <summary>
        /// Cancels the current script execution
        /// </summary>
        public bool CancelScript { get; set; } = false;
    }

    /// <summary>
    /// Each InputVariable describes one bind variable shown to the user. The same shape comes back
    /// in consumeUserInput.
    /// </summary>
    public class InputVariable
    {
        public InputVariable()
        {
        }

#pragma warning disable 618
        /// <summary>
        /// Warning 618 is suppressed because this constructor reads obsolete BindVariable members.
        /// </summary>
        public InputVariable(BindVariable bindVariable)
        {
            Name = bindVariable.Name;
            Direction = bindVariable.Direction;
            DataType = CommonUtils.GetDataType(bindVariable.DataType);
            // An empty DataType maps to None without calling GetPLSQLType.
            PLSQLDataType = string.IsNullOrEmpty(DataType) ? PLSQLType.None : UtilsBase.GetPLSQLType(DataType);
            HasDefault = bindVariable.HasDefault;
            // Collection values are not shown inline. The display gets a placeholder, and
            // QueryResultId refers to the data.
            if (PLSQLDataType == PLSQLType.Table || PLSQLDataType == PLSQLType.Array)
            {
                Value = "<Click here for details...>";
                if (bindVariable.Value != null && !(bindVariable.Value is DBNull))
                {
                    // The bound value must be a string here, because the cast throws for any other
                    // type.
                    QueryResultId = (string)bindVariable.Value;
                }
            }
            else
            {
                // Both null and DBNull are shown as "<NULL>".
                if (bindVariable.Value == null || bindVariable.Value is DBNull)
                {
                    Value = "<NULL>";
                }
                else
                {
                    string s = Convert.ToString(bindVariable.Value);
                    // Long values are cut for display. For example, a 5000-character value becomes
                    // its first 4000 characters plus " ...", for 4004 characters in total.
                    if (s.Length > 4000)
                    {
                        s = s.Substring(0, 4000) + " ...";
                    }
                    Value = s;
                }
            }
            // These flags are copied in every branch, whatever the data type.
            UseDefaultValueForBinding = bindVariable.UseDefaultValueForBinding;
            UseNullValueForBinding = bindVariable.UseNullValueForBinding;
            IsImplicitRefCursor = bindVariable.IsImplicitRefCursor;
        }
#pragma warning restore 618

        /// <summary>
        /// Parameter name
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Parameter direction
        /// </summary>
        public string Direction { get; set; }

        /// <summary>
        /// Type Name (or Type Modifier) for user defined data types
        /// </summary>
        public string DataType { get; set; }

        /// <summary>
        /// Oracle Data type
        /// </summary>
        public PLSQLType PLSQLDataType { get; set; }

        /// <summary>
        /// Value to return to SqlPlus if it is Array Type
        /// </summary>
        public object Value { get; set; }

        /// <summary>
        /// Value to return to SqlPlus if it is Cursor or Array Type
        /// </summary>
        public string QueryResultId { get; set; }

        /// <summary>
        /// Indicates whether parameter is defaulted
        /// </summary>
        public bool HasDefault { get; set; }

        /// <summary>
        /// Indicates whether user will input the value in script editor
        /// </summary>
        public bool UseDefaultValueForBinding { get; set; }

        /// <summary>
        /// Indicates whether database will use null value for this field in script editor
        /// </summary>
        public bool UseNullValueForBinding { get; set; }

        /// <summary>
        /// Indicates whether this bind variable is and implicit refCursor
        /// </summary>
        public bool IsImplicitRefCursor { get; set; }
        /// <summary>
        /// Prompt text to show the user from sqlPlus in UI
        /// </summary>
        public string PromptText { get; internal set; }
        /// <summary>
        /// True is value is mandatory in prompt
        /// </summary>
        public bool Mandatory { get; internal set; } = false;
        /// <summary>
        /// True if prompt is a password
        /// </summary>
        public bool IsPassword { get; internal set; } = false;

    }

    public class UserInputRequiredEvent
    {
        /// <summary>
        /// This is sent from the server when a script needs values, such as bind variables or
        /// prompts.
        /// </summary>
        public static readonly EventStronglyTyped<UserInputParams> Event = EventStronglyTyped<UserInputParams>.GetInstance("script/userinputRequired");
    }

    public class ConsumeUserInputRequest
    {
        /// <summary>
        /// The client returns the same UserInputParams with values filled in, or with CancelScript
        /// set to stop the script.
        /// </summary>
        public static readonly RequestStronglyTyped<UserInputParams, ConsumeUserInputResponse> Type = RequestStronglyTyped<UserInputParams, ConsumeUserInputResponse>.GetInstance("script/consumeUserInput");
    }

    public class ConsumeUserInputResponse
    {
        public ConsumeUserInputResponseMessageType MessageType { get; set; }

        /// <summary>
        /// [Optional] User Input message
        /// </summary>
        public string Message { get; set; }
    }
}
