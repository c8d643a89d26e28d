using System;
using ProtoBuf;

namespace MetaFiz
{
    [Serializable]
    [ProtoContract]
    public enum EBatchState
    {
        Unknown,
        AtMarket,
        WaitingToBegin,
        Cleaning,
        MashingBoiling,
        Fermenting,
        Packaging,
        PromptForAction,
        InStorage,
        SoldOut,
        Expired,
        RemovedByUser,
        EnteredInEvent,

        // names the game code uses for the states above
        None = Unknown, FirstValid = Unknown,
        Brew = AtMarket, Brewing = AtMarket, ForSale = AtMarket, REGISTERED = AtMarket,
        WaitingToReady = WaitingToBegin, WaitingOnMarketSpot = WaitingToBegin, COOLING = WaitingToBegin, Serving = WaitingToBegin,
        CLEANING = Cleaning, Clean = Cleaning, COOLING_AND_CLEANING = Cleaning,
        MASHING = MashingBoiling, MASHING_BOILING = MashingBoiling, Mashing = MashingBoiling, BOILING_AND_MASHING = MashingBoiling, FermentAndMash = MashingBoiling, Cooking = MashingBoiling,
        FERMENTING = Fermenting,
        PACKAGING = Packaging, Rushing = Packaging, Bottling = Packaging,
        ReadyToSell = PromptForAction, FullyFermented = PromptForAction, CLEANED = PromptForAction, FINISHED = PromptForAction, ReadyToKeg = PromptForAction,
        Stored = InStorage, NotEnoughSpaceInStorage = InStorage, COLD_BEER = InStorage, OUT_OF_DATE = InStorage, Contaminated = InStorage,
        SOLD = SoldOut, SoldOutAtMarketplace = SoldOut, Completed_On_Tap = SoldOut,
        ExpiredFromSale = Expired, Dead = Expired, Empty_Keg = Expired,
        RECYCLED = RemovedByUser, WaitingForFree = RemovedByUser, ShuttingDown = RemovedByUser, Listed = RemovedByUser,
        EventEntered = EnteredInEvent, UsedForEvent = EnteredInEvent, Put_On_Tap = EnteredInEvent,
    }
}
