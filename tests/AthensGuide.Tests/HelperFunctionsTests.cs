using AthensGuide.Helpers;
using AthensGuide.Services;
using Xunit;

namespace AthensGuide.Tests
{
    /// <summary>
    /// The rules the lists and filters rest on.
    /// </summary>
    public class HelperFunctionsTests
    {
        [Fact]
        public void DistanceIsInKilometresAndUnknownPointsSortLast()
        {
            // Syntagma to the Acropolis is about 1.1 km.
            var km = "37.9755".DistanceTo("23.7348", "37.9715", "23.7257");
            Assert.InRange(km, 0.8, 1.2);
            Assert.Equal(km, HelperFunctions.DistanceTo(37.9755, 23.7348, "37.9715", "23.7257"), 6);
            Assert.Equal(double.MaxValue, "".DistanceTo("23.7348", "37.9715", "23.7257"));
        }

        [Fact]
        public void CommaSeparatedIdsRoundTripAndABadItemEmptiesTheList()
        {
            Assert.Equal(new[] { 3, 5, 3 }, "3,5,3".CommaSepStringToList());
            Assert.Equal("3,5", new System.Collections.Generic.List<int> { 3, 5 }.ListToCommaSepString());
            Assert.Empty("3,,5".CommaSepStringToList());
        }

        [Fact]
        public void OtherNamesOfAPointTypeShareItsObjectTypeName()
        {
            Assert.Equal("attraction", Constants.GetObjectTypeName(Constants.PointType.Poi));
            Assert.Equal("business", Constants.GetObjectTypeName(Constants.PointType.Business));
            Assert.Equal(string.Empty, Constants.GetObjectTypeName(Constants.PointType.FoodAndFun));
            Assert.Equal((int)Constants.ResponseState.Success, ResponseBase.OK);
        }
    }
}
