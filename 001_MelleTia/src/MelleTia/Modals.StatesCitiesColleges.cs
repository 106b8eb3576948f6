/*
 * Plain data classes model server replies that share one envelope of status, message, data,
 * is_ios_price and error, and differ only in what data holds: a bare string, a list of cities,
 * colleges or qualifications, or a State_Data pairing states with categories. The item classes
 * State, Category, City, College and Qualification each override ToString, so a list control bound
 * to them shows a readable label instead of the type name. Every string property starts as an
 * empty string and every list starts empty, so an instance whose field was never set yields "" or
 * an empty list rather than null.
 */
using System.Collections.Generic;
using System.Data.SQLite;

namespace MelleTia
{
    namespace Modals
    {
        /// <summary>
        /// Unlike the other replies, error here is a typed list of objects, and data is a plain
        /// string rather than a nested model.
        /// </summary>
        public class FeedbackSavePositiveResponse
        {

            public string status { set; get; } = string.Empty;
            public string message { set; get; } = string.Empty;
            public string data { set; get; } = string.Empty;
            public string is_ios_price { set; get; } = string.Empty;
            public List<object> error { set; get; } = new List<object>();
        }


        #region State

        public class State
        {
            /// <summary>
            /// Identifiers are kept as strings, so any numeric comparison or sorting needs an
            /// explicit parse first.
            /// </summary>
            public string id { get; set; } = string.Empty;
            public string name { get; set; } = string.Empty;
            /// <summary>
            /// country_id refers to a country only by its identifier string, with no object link.
            /// </summary>
            public string country_id { get; set; } = string.Empty;

            // This is for combo BOX

            public override string ToString()
            {
                return name;
            }
        }

        #endregion State

        #region Category

        public class Category
        {
            public string id { get; set; } = string.Empty;
            public string meta_value { get; set; } = string.Empty;

            // This is for combo BOX

            public override string ToString()
            {
                // Category shows meta_value rather than id, so two categories with the same
                // meta_value look alike in a list.
                return meta_value;
            }
        }

        #endregion Category

        #region State_Data

        /// <summary>
        /// Both lists start empty, so a loop over states or category runs zero times when nothing
        /// was filled in.
        /// </summary>
        public class State_Data
        {
            public List<State> states { set; get; } = new List<State>();
            public List<Category> category { set; get; } = new List<Category>();
        }
        #endregion State_Data


        #region State_Response
        public class State_Response
        {
            public string status { set; get; } = string.Empty;
            public string message { set; get; } = string.Empty;
            /// <summary>
            /// data is the one payload here that defaults to null, so check it before reading
            /// states or category.
            /// </summary>
            public State_Data? data { set; get; } = null;
            public string is_ios_price { set; get; } = string.Empty;
            /// <summary>
            /// error starts as a new empty object rather than null, so being non-null does not by
            /// itself mean an error was reported.
            /// </summary>
            public object? error { set; get; } = new object();
        }
        #endregion State_Response


        #region City

        public class City
        {
            public string id { get; set; } = string.Empty;
            public string name { get; set; } = string.Empty;
            /// <summary>
            /// state_id ties a City to a State by matching that State's id string.
            /// </summary>
            public string state_id { get; set; } = string.Empty;

            // This is for combo BOX

            public override string ToString()
            {
                return name;
            }
        }
        #endregion City


        #region City_Response
        public class City_Response
        {
            public string status { set; get; } = string.Empty;
            public string message { set; get; } = string.Empty;
            public List<City> data { set; get; } = new List<City>();
            public string is_ios_price { set; get; } = string.Empty;
            public object? error { set; get; } = new object();
        }
        #endregion City_Response


        #region College

        public class College
        {
            /// <summary>
            /// College carries only an id and a name, with no link to a city or state.
            /// </summary>
            public string id { get; set; } = string.Empty;
            public string name { get; set; } = string.Empty;


            // This is for combo BOX

            public override string ToString()
            {
                return name;
            }
        }
        #endregion College


        #region Qualification

        public class Qualification
        {
            public string id { get; set; } = string.Empty;
            public string name { get; set; } = string.Empty;


            // This is for combo BOX

            public override string ToString()
            {
                return name;
            }
        }
        #endregion Qualification

        #region Qualification_Response
        public class Qualification_Response
        {
            public string status { set; get; } = string.Empty;
            public string message { set; get; } = string.Empty;
            public List<Qualification> data { set; get; } = new List<Qualification>();
            public string is_ios_price { set; get; } = string.Empty;
            public object? error { set; get; } = new object();
        }
        #endregion Qualification_Response

        #region College_List_Response
        public class College_List_Response
        {
            public string status { set; get; } = string.Empty;
            public string message { set; get; } = string.Empty;
            public List<College> data { set; get; } = new List<College>();
            public string is_ios_price { set; get; } = string.Empty;
            public object? error { set; get; } = new object();
        }
        #endregion College_List_Response
    }
}
