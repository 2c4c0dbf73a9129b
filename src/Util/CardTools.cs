/*
 * Creates, merges and repairs the Card objects kept in DataManager.SavedCardList. A card holds
 * identity values in _cardInfoDictionary (cardNo, name, subName, level, colorNo) and up to two
 * skill numbers. Each skill's stored value is its table value from DataManager.SkillNodeList plus
 * a random offset kept at the same index of _encryptionFloatArray. Skill numbers from 30100 up are
 * the special form of the skill 100 below, and every table lookup here uses the normal form.
 * CardListValidation changes the shared saved list in place and then writes it back through
 * DataManager's save calls.
 */
using UnityEngine;
using System.Collections.Generic;
using LitJson;
using CodeStage.AntiCheat.ObscuredTypes;
using NCMB;

namespace Util {
	public static class CardTools {
        #region Card Validation
        /// <summary>
        /// Removes every saved card whose _applicationID differs from DataManager.ApplicationID and
        /// fills in missing name and subName entries on the cards that remain. It saves after each
        /// kind of change. method appears only as a log prefix and as the argument to the backup
        /// save, which runs on every call whether or not anything changed.
        /// </summary>
        public static void CardListValidation(string method) {
            // Mismatched cards are collected first and removed afterwards, because removing inside
            // the index loop would shift the later cards down and skip one.
            List<Card> validationFailedList = new List<Card>();

            for(int i = 0; i < DataManager.SavedCardList.Count; i++) {
                if(DataManager.SavedCardList[i]._applicationID != DataManager.ApplicationID) {
                    validationFailedList.Add(DataManager.SavedCardList[i]);
                }
            }

            if(validationFailedList.Count != 0) {
                for(int i = 0; i < validationFailedList.Count; i++) {
                    DataManager.SavedCardList.Remove(validationFailedList[i]);
                }

                // Both the plain and Sec saves run after the removal, and the removed cards are
                // handed to SaveFakeCardList.
                DataManager.SaveCardList(string.Empty);
                DataManager.SaveSecCardList();
                DataManager.SaveFakeCardList(validationFailedList);
                Debug.LogWarning(method + ": Validation Failed");
            } else {
                Debug.Log(method + ": Validation Complete");
            }

            // Cards may lack name or subName; they are derived from cardNo the same way NewCard
            // sets them. For example, cardNo 10007 gives name 10007 and subName 10107.
            bool isModified = false;
            for(int i = 0; i < DataManager.SavedCardList.Count; i++) {
                if(!DataManager.SavedCardList[i]._cardInfoDictionary.ContainsKey("name")) {
                    isModified = true;
                    DataManager.SavedCardList[i]._cardInfoDictionary.Add("name", DataManager.SavedCardList[i]._cardInfoDictionary["cardNo"]);
                }
                if(!DataManager.SavedCardList[i]._cardInfoDictionary.ContainsKey("subName")) {
                    isModified = true;
                    DataManager.SavedCardList[i]._cardInfoDictionary.Add("subName", DataManager.SavedCardList[i]._cardInfoDictionary["cardNo"] + 100);
                }
            }

            if(isModified) {
                DataManager.SaveCardList(string.Empty);
                DataManager.SaveSecCardList();
                Debug.Log(method + ": CardInfo Modified");
            }

            DataManager.SaveBackupCardList(method);
        }
        #endregion

        #region Card Create
        /// <summary>
        /// Builds a random card whose level is clamped to 1..5. With isRare, cardNo comes from
        /// 10001..10015 and skills come from the rare pool; otherwise cardNo comes from
        /// 10001..10010 and skills from the smaller pool. Unity's integer Random.Range excludes its
        /// upper bound, which is why the limits are 10016 and 10011.
        /// </summary>
        public static Card NewCard(int level, bool isRare = true) {
            Card newCard = new Card();
            newCard._applicationID = DataManager.ApplicationID;

            int cardNo = isRare ? Random.Range(10001, 10016) : Random.Range(10001, 10011);
            newCard._cardInfoDictionary.Add("cardNo", cardNo);
            newCard._cardInfoDictionary.Add("name", cardNo);
            newCard._cardInfoDictionary.Add("subName", cardNo + 100);
            newCard._cardInfoDictionary.Add("level", Mathf.Clamp(level, 1, 5));
            newCard._cardInfoDictionary.Add("colorNo", Random.Range(1, 11));

            int skillNo = RandomSkillSelect(isRare);

            // Slot 0 always gets a skill, and each used slot gets its own offset in 0..9999, which
            // is added to the looked-up value below.
            newCard._encryptionFloatArray[0] = Random.Range(0.0f, 9999.0f);
            newCard._skillNoArray[0] = skillNo;

            // Only cards above level 1 get a second skill; the loop redraws until that skill
            // differs from slot 0.
            if(newCard._cardInfoDictionary["level"] > 1) {
                skillNo = RandomSkillSelect(isRare);
                while(skillNo == newCard._skillNoArray[0]) {
                    skillNo = RandomSkillSelect(isRare);
                }

                newCard._encryptionFloatArray[1] = Random.Range(0.0f, 9999.0f);
                newCard._skillNoArray[1] = skillNo;
            }

            // For each slot, the skill number is normalized, the card level selects the LEVELn
            // column, and the parsed table text plus the slot's offset is stored. Skill 30004 at
            // level 3 reads row 30004, column LEVEL3; a table value of 12.5 with offset 400.0
            // stores 412.5. Slots holding 0 are skipped.
            for(int i = 0; i < newCard._skillNoArray.Length; i++) {
                int _skillNo = newCard._skillNoArray[i];
                _skillNo = ToNormalSkill(_skillNo);
                int _skillLevel = newCard._cardInfoDictionary["level"];
                _skillLevel = ClampLevel(_skillLevel);
                if(_skillNo == 0) {
                    continue;
                } else {
                    // InvariantCulture makes the period the decimal separator on every device
                    // locale.
                    float _skillValue = float.Parse(Other.FindText(DataManager.SkillNodeList, "SKILLNO", _skillNo, "LEVEL" + _skillLevel.ToString()), System.Globalization.CultureInfo.InvariantCulture);
                    newCard._skillValueArray[i] = _skillValue + newCard._encryptionFloatArray[i];
                }
            }

            return newCard;
        }

        /// <summary>
        /// Builds a card from a fixed index instead of random draws, with cardNo = cardIndex +
        /// 10000. Index 3 gives cardNo 10003, subName 10103, colorNo 3 and first skill 30003.
        /// Indexes of 11 and above keep the derived cardNo but take a random colorNo from 1..10 and
        /// a random first skill from 30001..30010. The second skill and the values follow NewCard,
        /// using the rare pool.
        /// </summary>
        public static Card NewFixedCard(int level, int cardIndex) {
            Card newCard = new Card();
            newCard._applicationID = DataManager.ApplicationID;

            int cardNo = cardIndex + 10000;
            newCard._cardInfoDictionary.Add("cardNo", cardNo);
            newCard._cardInfoDictionary.Add("name", cardNo);
            newCard._cardInfoDictionary.Add("subName", cardNo + 100);
            newCard._cardInfoDictionary.Add("level", Mathf.Clamp(level, 1, 5));
            newCard._cardInfoDictionary.Add("colorNo", cardIndex < 11 ? cardIndex : Random.Range(1, 11));

            int skillNo = cardIndex < 11 ? cardIndex + 30000 : Random.Range(1, 11) + 30000;

            newCard._encryptionFloatArray[0] = Random.Range(0.0f, 9999.0f);
            newCard._skillNoArray[0] = skillNo;

            if(newCard._cardInfoDictionary["level"] > 1) {
                skillNo = RandomSkillSelect(true);
                while(skillNo == newCard._skillNoArray[0]) {
                    skillNo = RandomSkillSelect(true);
                }

                newCard._encryptionFloatArray[1] = Random.Range(0.0f, 9999.0f);
                newCard._skillNoArray[1] = skillNo;
            }

            for(int i = 0; i < newCard._skillNoArray.Length; i++) {
                int _skillNo = newCard._skillNoArray[i];
                _skillNo = ToNormalSkill(_skillNo);
                int _skillLevel = newCard._cardInfoDictionary["level"];
                _skillLevel = ClampLevel(_skillLevel);
                if(_skillNo == 0) {
                    continue;
                } else {
                    float _skillValue = float.Parse(Other.FindText(DataManager.SkillNodeList, "SKILLNO", _skillNo, "LEVEL" + _skillLevel.ToString()), System.Globalization.CultureInfo.InvariantCulture);
                    newCard._skillValueArray[i] = _skillValue + newCard._encryptionFloatArray[i];
                }
            }

            return newCard;
        }

        /// <summary>
        /// Returns the level-9 card that CardMerge accepts as the second card for promoting a
        /// level-5 card's skill. It has cardNo 10000 and colorNo 0, and no skill numbers, offsets
        /// or values are set. Level 9 lies outside the 1..5 range the other builders clamp to.
        /// </summary>
        public static Card SuperSkillCard() {
            Card newCard = new Card();
            newCard._applicationID = DataManager.ApplicationID;

            newCard._cardInfoDictionary.Add("cardNo", 10000);
            newCard._cardInfoDictionary.Add("name", 10000);
            newCard._cardInfoDictionary.Add("subName", 10100);
            newCard._cardInfoDictionary.Add("level", 9);
            newCard._cardInfoDictionary.Add("colorNo", 0);

            return newCard;
        }
        #endregion

        #region Card Merge
        /// <summary>
        /// Returns a new card without changing either input. If card1 is level 5 and card2 is level
        /// 9, one skill is promoted to its special form. If neither card is level 9, they combine
        /// into a card one level higher. Any other pairing, such as a level-9 first card, returns a
        /// card to which no info entries are added.
        /// </summary>
        public static Card CardMerge(Card card1, Card card2) {
            Card newCard = new Card();
            newCard._applicationID = DataManager.ApplicationID;

            // The result keeps card1's identity, level and skill numbers, but every slot gets a
            // fresh offset, so its stored values differ from card1's.
            if(card1._cardInfoDictionary["level"] == 5 && card2._cardInfoDictionary["level"] == 9) {
                newCard._cardInfoDictionary.Add("cardNo", card1._cardInfoDictionary["cardNo"]);
                newCard._cardInfoDictionary.Add("name", card1._cardInfoDictionary["name"]);
                newCard._cardInfoDictionary.Add("subName", card1._cardInfoDictionary["subName"]);
                newCard._cardInfoDictionary.Add("level", 5);
                newCard._cardInfoDictionary.Add("colorNo", card1._cardInfoDictionary["colorNo"]);

                for(int i = 0; i < newCard._skillNoArray.Length; i++) {
                    newCard._skillNoArray[i] = card1._skillNoArray[i];
                }

                for(int i = 0; i < newCard._encryptionFloatArray.Length; i++) {
                    newCard._encryptionFloatArray[i] = Random.Range(0.0f, 9999.0f);
                }

                // Float Random.Range includes both ends, so drawing below 50.0 out of 0..99.9
                // happens slightly more than half the time. That side tries slot 0 first and the
                // other side tries slot 1 first. If the preferred slot is already special, the
                // other slot is tried, and slot 1 is only promoted when it holds a skill. If both
                // slots are already special, nothing changes.
                if(Random.Range(0.0f, 99.9f) < 50.0f) {
                    if(!IsSpecial(newCard._skillNoArray[0])) {
                        newCard._skillNoArray[0] = ToSpecialSkill(newCard._skillNoArray[0]);
                    } else if(newCard._skillNoArray[1] != 0 && !IsSpecial(newCard._skillNoArray[1])) {
                        newCard._skillNoArray[1] = ToSpecialSkill(newCard._skillNoArray[1]);
                    }
                } else {
                    if(newCard._skillNoArray[1] != 0 && !IsSpecial(newCard._skillNoArray[1])) {
                        newCard._skillNoArray[1] = ToSpecialSkill(newCard._skillNoArray[1]);
                    } else if(!IsSpecial(newCard._skillNoArray[0])) {
                        newCard._skillNoArray[0] = ToSpecialSkill(newCard._skillNoArray[0]);
                    }
                }
                // Lookups use the normal number, so 30104 reads the row for 30004, and always in
                // the LEVEL5 column.
                for(int i = 0; i < newCard._skillNoArray.Length; i++) {
                    int _skillNo = newCard._skillNoArray[i];
                    _skillNo = ToNormalSkill(_skillNo);
                    int _skillLevel = newCard._cardInfoDictionary["level"];
                    _skillLevel = ClampLevel(_skillLevel);
                    if(_skillNo == 0) {
                        continue;
                    } else {
                        float _skillValue = float.Parse(Other.FindText(DataManager.SkillNodeList, "SKILLNO", _skillNo, "LEVEL" + _skillLevel.ToString()), System.Globalization.CultureInfo.InvariantCulture);
                        newCard._skillValueArray[i] = _skillValue + newCard._encryptionFloatArray[i];
                    }
                }
            } else if(card1._cardInfoDictionary["level"] != 9 && card2._cardInfoDictionary["level"] != 9) {
                newCard._cardInfoDictionary.Add("cardNo", card1._cardInfoDictionary["cardNo"]);
                newCard._cardInfoDictionary.Add("name", card1._cardInfoDictionary["name"]);
                newCard._cardInfoDictionary.Add("subName", card2._cardInfoDictionary["subName"]);
                newCard._cardInfoDictionary.Add("level", Mathf.Clamp(card1._cardInfoDictionary["level"] + 1, 1, 5));
                newCard._cardInfoDictionary.Add("colorNo", card2._cardInfoDictionary["colorNo"]);

                // Pools card1's nonzero skills in normal form, then adds card2's skills that are
                // not already pooled, so special skills come back normal. For example, card1
                // {30002, 30105} and card2 {30005, 30007} give [30002, 30005, 30007].
                List<int> skillList = new List<int>();
                foreach(int skillNo in card1._skillNoArray) {
                    if(skillNo != 0) {
                        skillList.Add(ToNormalSkill(skillNo));
                    }
                }
                foreach(int skillNo in card2._skillNoArray) {
                    if(skillNo != 0 && !skillList.Contains(ToNormalSkill(skillNo))) {
                        skillList.Add(ToNormalSkill(skillNo));
                    }
                }

                // skillNo_ starts equal to slot 0, so when the pool has two or more entries the
                // loop draws until it finds a different skill. With a single entry the loop is
                // skipped, and the check below sets slot 1 to 0, which the value loop then skips.
                int index = Random.Range(0, skillList.Count);
                int skillNo_ = skillList[index];
                newCard._encryptionFloatArray[0] = Random.Range(0.0f, 9999.0f);
                newCard._skillNoArray[0] = skillNo_;
                while(skillList.Count > 1 && skillNo_ == newCard._skillNoArray[0]) {
                    index = Random.Range(0, skillList.Count);
                    skillNo_ = skillList[index];
                }
                if(skillNo_ == newCard._skillNoArray[0]) skillNo_ = 0;

                newCard._encryptionFloatArray[1] = Random.Range(0.0f, 9999.0f);
                newCard._skillNoArray[1] = skillNo_;

                for(int i = 0; i < newCard._skillNoArray.Length; i++) {
                    int _skillNo = newCard._skillNoArray[i];
                    _skillNo = ToNormalSkill(_skillNo);
                    int _skillLevel = newCard._cardInfoDictionary["level"];
                    _skillLevel = ClampLevel(_skillLevel);
                    if(_skillNo == 0) {
                        continue;
                    } else {
                        float _skillValue = float.Parse(Other.FindText(DataManager.SkillNodeList, "SKILLNO", _skillNo, "LEVEL" + _skillLevel.ToString()), System.Globalization.CultureInfo.InvariantCulture);
                        newCard._skillValueArray[i] = _skillValue + newCard._encryptionFloatArray[i];
                    }
                }
            }

            return newCard;
        }
        #endregion

        #region Common
        /// <summary>
        /// Subtracts 100 from special numbers, so 30105 becomes 30005; numbers below 30100,
        /// including 0, pass through unchanged.
        /// </summary>
        public static int ToNormalSkill(int skillNo) {
            if(skillNo >= 30100) {
                skillNo -= 100;
            }

            return skillNo;
        }

        /// <summary>
        /// Adds 100 to numbers below 30100, so 30005 becomes 30105; special numbers are returned
        /// unchanged, so a second call has no effect.
        /// </summary>
        public static int ToSpecialSkill(int skillNo) {
            if(skillNo < 30100) {
                skillNo += 100;
            }

            return skillNo;
        }

        public static bool IsSpecial(int skillNo) {
            if(skillNo < 30100) {
                return false;
            } else {
                return true;
            }
        }

        /// <summary>
        /// Keeps the LEVELn column within 0..5.
        /// </summary>
        public static int ClampLevel(int level) {
            return Mathf.Clamp(level, 0, 5);
        }

        /// <summary>
        /// The non-rare pool is 30001..30006 plus 30010: Range(30001, 30008) yields at most 30007,
        /// which is remapped to 30010. The rare pool is every number from 30001 to 30010. The
        /// initial 30001 is overwritten on both paths.
        /// </summary>
        public static int RandomSkillSelect(bool isRare) {
            int skillNo = 30001;

            if(!isRare) {
                skillNo = Random.Range(30001, 30008);
                if(skillNo == 30007) skillNo = 30010;
            } else {
                skillNo = Random.Range(30001, 30011);
            }

            return skillNo;
        }
        #endregion
    }
}
