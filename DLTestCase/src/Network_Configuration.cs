/*
 * Describes a test configuration as plain public fields grouped under five root sections. Initial
 * and test conditions each hold an array of steps, and test functions are steps that carry their
 * own nested step array. DefaultValue attributes mark the values that XmlSerializer leaves out
 * when writing, so a field left at its attributed default produces no element.
 */
using System;
using System.ComponentModel;
using System.Xml.Serialization;

namespace DLTestCase
{
	[Serializable]
	public class Network_Configuration
	{
		#region Default constructor

		public Network_Configuration() {}

		#endregion Default constructor

		#region Root elements

		/// <summary>
		/// The constructor creates none of the five roots, so each one is null on a fresh instance
		/// until a caller or deserializer sets it.
		/// </summary>
		public GeneralType General;
		public Initial_ConditionsType Initial_Conditions;
		public Test_ConditionsType Test_Conditions;
		public Test_FunctionsType Test_Functions;
		public Test_CriteriaType Test_Criteria;

		#endregion Root elements

		#region General

		public class GeneralType
		{
			#region Default constructor

			public GeneralType() {}

			#endregion Default constructor

			#region Child elements

			/// <summary>
			/// Starts at the default that XML written from it leaves out.
			/// </summary>
			[DefaultValue("CS8 Development Library UI Test")]
			public string Description = "CS8 Development Library UI Test";

			#endregion Child elements
		}

		#endregion General

		#region Shared

        /// <summary>
        /// One step entry. Only Blocking has an initializer; every other field starts at its type's
        /// default, which is null for the strings.
        /// </summary>
        public class Step
		{
			#region Child elements

			[DefaultValue("")]
			public string Description;
			[DefaultValue(StepType.None)]
			public StepType Type;
			[DefaultValue("")]
			public string Subtype;
			[DefaultValue(RunModeType.Normal)]
			public RunModeType RunMode;
			[DefaultValue(ErrorHandlingType.Fail)]
			public ErrorHandlingType ErrorHandling;
			/// <summary>
			/// Blocking starts true, matching the default that XML written from it leaves out.
			/// </summary>
			[DefaultValue(true)]
			public bool Blocking = true;
			[DefaultValue("")]
			public string Content;

			#endregion Child elements
		}

        /// <summary>
        /// A function has all the fields of a step plus a nested Steps array, which is null until
        /// assigned.
        /// </summary>
        public class Function : Step
        {
            #region Child elements

            public Step[] Steps;

            #endregion Child elements
        }

		#endregion Shared

		#region Initial_Conditions

        /// <summary>
        /// Holds only a step array, which stays null until it is assigned; Test_ConditionsType
        /// below has the same shape.
        /// </summary>
        public class Initial_ConditionsType
        {
            #region Child elements

            public Step[] Steps;

            #endregion Child elements
        }

		#endregion Initial_Conditions

		#region Test_Conditions

        public class Test_ConditionsType
        {
            #region Default constructor

            public Test_ConditionsType() { }

            #endregion Default constructor

            #region Child elements

            public Step[] Steps;

            #endregion Child elements
        }

		#endregion Test_Conditions

		#region Test_Functions

		public class Test_FunctionsType
		{
			#region Default constructor

			public Test_FunctionsType() { }

			#endregion Default constructor

			#region Child elements

			/// <summary>
			/// These entries are functions rather than plain steps, so each one can bring its own
			/// list of child steps.
			/// </summary>
			public Function[] Functions;

			#endregion Child elements
		}

		#endregion Test_Functions

        #region Test_Criteria

        public class Test_CriteriaType
		{
            #region Child elements

            /// <summary>
            /// Selects which kind of limit applies to a run: an iteration count or time.
            /// </summary>
            public enum EExecutionLimit
            {
                Iterations,
                Time
            }
            /// <summary>
            /// Each initializer in this section equals its DefaultValue. An unchanged criteria
            /// object therefore serializes with none of these four elements, and reading it back
            /// yields Iterations, 1, 10 and true again.
            /// </summary>
            [DefaultValue(EExecutionLimit.Iterations)]
            public EExecutionLimit ExecutionLimit = EExecutionLimit.Iterations;
            [DefaultValue(1)]
			public int Iterations = 1;
            [DefaultValue(10)]
			public int MaxFailurePercentage = 10;
            [DefaultValue(true)]
			public bool EarlyTerminationEnabled = true;

            #endregion Child elements
        }

		#endregion Test_Criteria
	}
}
