/*
 * Exercises the generic repository on the shared test database. Insert assigns generated ids, and
 * update, get, where and delete each find the rows by those ids. A rolled-back transaction removes
 * an insert made inside it.
 */
using System;
using Honeywell.CPOpen.Tool.ICS.DAL.Database;
using Honeywell.CPOpen.Tool.ICS.DAL.Interfaces;
using Honeywell.CpOpen.Tool.ICS.DAL.Models;
using Xunit;

namespace Honeywell.CPOpen.Tool.ICS.Tests
{
    public class RepositoryTests
    {
        [Fact]
        public void InsertGivesGeneratedKeysThatGetUpdateWhereAndDeleteFind()
        {
            var subnets = TestDatabase.Repository<Subnet>();
            var first = new Subnet(Guid.NewGuid().ToString(), "first");
            var second = new Subnet(Guid.NewGuid().ToString(), "second");

            subnets.Insert(first, false);
            subnets.Insert(second, false);
            second.SubnetName = "renamed";

            Assert.True(first.Id > 0);
            // The two inserts run back to back, so the second key must be the first key plus one.
            Assert.Equal(first.Id + 1, second.Id);
            Assert.Equal(DatabaseOperationResult.Success, subnets.Update(second, null));
            Assert.Equal("renamed", subnets.Get(second.Id).SubnetName);
            Assert.Equal(first.Id, subnets.Where(x => x.Guid == first.Guid).First().Id);
            Assert.Equal(DatabaseOperationResult.Success, subnets.Delete(first.Id));
            // After the delete, Get returns null for the removed id.
            Assert.Null(subnets.Get(first.Id));
        }

        [Fact]
        public void RolledBackTransactionLeavesNothing()
        {
            var subnets = TestDatabase.Repository<Subnet>();
            var transaction = new TransactionCoordinator();
            var guid = Guid.NewGuid().ToString();

            transaction.BeginTransaction();
            subnets.Insert(new Subnet(guid, "rolled back"), false);
            // Inside the transaction the insert is already visible to Count. After RollBack the
            // count for its guid is zero.
            Assert.Equal(1, subnets.Count(x => x.Guid == guid));
            transaction.RollBack();

            Assert.Equal(0, subnets.Count(x => x.Guid == guid));
        }
    }
}
