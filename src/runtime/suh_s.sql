-- Source of suh_s.mdb (assessment plan): one table a subject (amd, sdan, summa, sgno).
create table 국어 (amd text, sdan text, summa text, sgno integer);
insert into 국어 values ('12.9','3단원','말하기 평가',1), ('12.16','4단원','글쓰기 평가',2), ('1.5','5단원','읽기 평가',3);
