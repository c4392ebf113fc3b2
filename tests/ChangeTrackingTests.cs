/*
 * Checks that updating a subnet together with the entity as it was loaded writes exactly one
 * change-tracking row, and that the row names the changed property, its new value and the update
 * operation.
 */
using System;
using Honeywell.CPOpen.Tool.ICS.DAL.Database;
using Honeywell.CPOpen.Tool.ICS.DAL.Models;
using Honeywell.CPOpen.Tool.Server.Interfaces.Common;
using Honeywell.CpOpen.Tool.ICS.DAL.Models;
using Xunit;

namespace Honeywell.CPOpen.Tool.ICS.Tests
{
    public class ChangeTrackingTests
    {
        [Fact]
        public void UpdateWithTheOriginalEntityRecordsTheChangedPropertyInChangeTracking()
        {
            var subnets = TestDatabase.Repository<Subnet>();
            // The tracker is subscribed before the insert and the update, so the update below is
            // tracked.
            new ChangeTrackerSubscriber(TestDatabase.Repository<ChangeTracking>()).SubscribeChangeTracking();
            var subnet = new Subnet(Guid.NewGuid().ToString(), "before");
            subnets.Insert(subnet, false);
            // Taken before the name changes, so Update can compare the old values with the new
            // ones.
            var original = subnets.GetOriginalEntity(subnet);

            subnet.SubnetName = "after";
            subnets.Update(subnet, original);

            // Single fails if the update wrote no row, or more than one row, for this subnet.
            var change = Assert.Single(TestDatabase.Repository<ChangeTracking>()
                .Where(x => x.EntityId == subnet.Id && x.EntityType == EntityType.Subnet).ToList());
            Assert.Equal("SubnetName", change.PropertyName);
            Assert.Equal("after", change.PropertyNewValue);
            Assert.Equal(Operation.Update, change.Operation);
        }
    }
}
