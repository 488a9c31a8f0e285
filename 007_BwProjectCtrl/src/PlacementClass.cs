/*
 * Places a registration on a drawing by x, y and drawing_id, kept as the strings read from
 * attributes with no numeric parsing.
 */
namespace BwProjectCtrl
{
    class PlacementClass
    {
        /// <summary>
        /// X starts null while Y and Drawing_id start as "", but the reader replaces all three,
        /// with null for any attribute that is missing.
        /// </summary>
        private string _x;
        private string _y = "";
        private string _drawing_id = "";

        public string X
        {
            get { return _x; }
            set { _x = value; }
        }

        public string Y
        {
            get { return _y; }
            set { _y = value; }
        }

        public string Drawing_id
        {
            get { return _drawing_id; }
            set { _drawing_id = value; }
        }

        public PlacementClass(string X, string Y, string Drawing_id)
        {
            _x = X;
            _y = Y;
            _drawing_id = Drawing_id;

        }

        public PlacementClass()
        {
        }
    }
}
