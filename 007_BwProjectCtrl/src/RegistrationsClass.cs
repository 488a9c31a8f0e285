/*
 * Groups what the reader collects for one registration: a status log entry, field items, a
 * placement and attachments.
 */
using System.Collections.Generic;

namespace BwProjectCtrl
{
    class RegistrationsClass
    {
        /// <summary>
        /// Each field starts with a new object, so a fresh registration returns no null from its
        /// getters until a setter is given null; the reader adds attachments straight to this list
        /// without creating one.
        /// </summary>
        Status_Log_EntryClass _status_Log = new Status_Log_EntryClass();
        List<FieldItemsClass> _field_Items = new List<FieldItemsClass>();
        PlacementClass _placement = new PlacementClass();
        List<AttatchmentClass> _attatchments = new List<AttatchmentClass>();



        public Status_Log_EntryClass Status_Log
        {
            get { return _status_Log; }
            set { _status_Log = value; }
        }

        public List<FieldItemsClass> Field_Items
        {
            get { return _field_Items; }
            set { _field_Items = value; }
        }

        public PlacementClass Placement
        {
            get { return _placement; }
            set { _placement = value; }
        }

        public List<AttatchmentClass> Attatchments
        {
            get { return _attatchments; }
            set { _attatchments = value; }
        }


        /// <summary>
        /// Stores the passed list itself rather than a copy, so later changes to that list show
        /// through Field_Items.
        /// </summary>
        public RegistrationsClass(List<FieldItemsClass> Field_Items)
        {
            _field_Items = Field_Items;
        }

        public RegistrationsClass()
        {
        }

    }
}
